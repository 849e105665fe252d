/*
 * Copies a ServiceInfo's type, computer name, manufacturer and name, then adds a token that is
 * stored as given.
 */
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    [System.Serializable]
    [DataContract]
    public class ServiceInfoWithToken : ServiceInfo
    {
        public ServiceInfoWithToken(ServiceInfo info, string token) : base(info)
        {
            Token = token;
        }

        /// <summary>
        /// The HMAC of the service.
        /// </summary>
        [DataMember]
        public string Token { get; set; }
    }
}
