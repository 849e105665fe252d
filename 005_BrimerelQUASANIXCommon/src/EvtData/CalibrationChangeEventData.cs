/*
 * Reports a calibration change as a calibration-mix name plus a list of items, each naming a
 * parameter by key, sub-ID, mass and polarity together with a double value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [DataContract]
    [Serializable]
    public class CalibrationChangeItem
    {
        [DataMember]
        public string ParamKey { get; set; }

        [DataMember]
        public int SubID { get; set; }

        [DataMember]
        public double Mass { get; set; }

        [DataMember]
        public ePolarity Polarity { get; set; }

        [DataMember]
        public double Value { get; set; }
    }

    [DataContract]
    [Serializable]
    public class CalibrationChangeEventData : QUASANIXEventData
    {
        [DataMember]
        public string CalMix;

        [DataMember]
        public List<CalibrationChangeItem> CalibrationItems;

        public CalibrationChangeEventData()
        {
            // Starting with an empty list lets callers append items without a null check; CalMix
            // stays null until assigned.
            CalibrationItems = new List<CalibrationChangeItem>();
        }

    }
}
