using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.SystemData;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// This is the DataContract for EventData that the method parameters validation results are to be sent to IME
    /// </summary>
    [Serializable]
    [DataContract]
    public class ValidateMethodResultsEvtData : QUASANIXEventData
    {
        /// <summary>
        /// The validation result travels as free text.
        /// </summary>
        [DataMember]
        public String ValidationResult { get; set; }
    }
}
