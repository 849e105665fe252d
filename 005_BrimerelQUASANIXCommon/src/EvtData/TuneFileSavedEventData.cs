using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Class to be used by Event Data
    /// </summary>
    [Serializable, DataContract]
    public class TuneFileSavedEventData : QUASANIXEventData
    {
    }
}
