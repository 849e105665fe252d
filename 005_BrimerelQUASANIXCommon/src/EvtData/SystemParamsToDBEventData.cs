using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// This is the DataContract for EventData that the system parameters are to be updated in Data Base
    /// </summary>
    [Serializable]
    [DataContract]
    public class SystemParamsToDBEventData : QUASANIXEventData
    {
        public SystemParamsToDBEventData()
        {
            Parameters = new Dictionary<string, double>();
        }
        /// <summary>
        /// Copy constructor: a null source gives an empty dictionary, and entries are copied into a
        /// new dictionary so later edits do not affect the source.
        /// </summary>
        public SystemParamsToDBEventData(SystemParamsToDBEventData ed)
        {
            Parameters = new Dictionary<string, double>();
            if (ed != null)
            {
                foreach (KeyValuePair<string, double> keyValuePair in ed.Parameters)
                {
                    // The indexer overwrites, so a repeated key cannot throw.
                    Parameters[keyValuePair.Key] = keyValuePair.Value;
                }
            }
        }

        [DataMember]
        public Dictionary<string, double> Parameters { get; set; }
    }
}
