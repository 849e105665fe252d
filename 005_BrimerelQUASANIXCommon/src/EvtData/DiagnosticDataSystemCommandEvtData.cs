/*
 * Abstract base for event data that holds command parameters as string key/value pairs, which
 * subclasses hand in through the constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable,DataContract]
    public abstract class DiagnosticDataSystemCommandEvtData : QUASANIXEventData
    {
        #region Constructors

        /// <summary>
        /// Stores the caller's dictionary reference as given, so a null argument leaves CmdParams
        /// null.
        /// </summary>
        public DiagnosticDataSystemCommandEvtData(Dictionary<string, string> cmdParams)
        {
            CmdParams = cmdParams;
        }
        #endregion
        #region Properties

        [DataMember]
        public Dictionary<string, string> CmdParams { get; set; }

        #endregion
    }
}
