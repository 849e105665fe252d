using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Defines the possible initiators to send a PumpDown request.
    /// </summary>
    [DataContract]
    public enum Initiator
    {
        /// <summary>
        /// Tune initiated the PumpDown request.
        /// </summary>
        [EnumMember]
        FromTune,   // must be 0
        /// <summary>
        /// Method initiated the PumpDown request.
        /// </summary>
        [EnumMember]
        FromMethod,
        /// <summary>
        /// Unit test initiated the Pump-down request.
        /// </summary>
        [EnumMember]
        FromUnitTest = 10
    }
}
