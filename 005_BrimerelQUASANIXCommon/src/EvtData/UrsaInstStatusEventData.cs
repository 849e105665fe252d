/*
 * Instrument-status payload built from a list of status values; the parameterless constructor
 * chains an empty list. It reports AlwaysUpdateDataStore true and compares unequal to any data,
 * including itself.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Brimerel.QUASANIX.Common.Devices;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [DataContract]
    [Serializable]
    public class UrsaInstStatusEventData : InstStatusEventData
    {
        public UrsaInstStatusEventData() : this(new List<StatusValue>())
        {
        }

        public UrsaInstStatusEventData(List<StatusValue> statusValues) : base(statusValues)
        {
        }

        public override bool AlwaysUpdateDataStore
        {
            get { return true; }
        }

        public override bool IsDataEqual(Framework.Common.EventData data)
        {
            return false;
        }
    }
}
