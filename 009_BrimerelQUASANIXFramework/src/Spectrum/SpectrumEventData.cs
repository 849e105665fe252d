/*
 * Serializable data contracts for one spectrum: a header and a trailer carrying raw IPC byte
 * blocks, the XY data split into byte parts, and a filter string. SpectrumEventData derives from
 * EventData so it can be queued like other server events, and SpectrumScanNoEventData carries only
 * a scan number.
 */
using System;
using System.Collections.Generic;
using Brimerel.QUASANIX.Framework.Common;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Framework.Spectrum
{
    [Serializable]
    [DataContract]
    public class SpectrumEventData : EventData
    {
        [DataMember] public SpectrumHeader Header = null;
        [DataMember] public SpectrumTrailer Trailer = null;
        /// <summary>
        /// Starts as an empty list so parts can be appended without a null check.
        /// </summary>
        [DataMember] public List<SpectrumXYDataParts> Data = new List<SpectrumXYDataParts>();
        [DataMember] public string FilterString = null;
    }

    [Serializable]
    [DataContract]
    public class SpectrumHeader
    {
        [DataMember] public byte[] IPCData { get; set; } = null;
    }

    [Serializable]
    [DataContract]
    public class SpectrumTrailer
    {
        [DataMember] public byte[] IPCData { get; set; } = null;
        [DataMember] public byte[] IPCDataFT { get; set; } = null;
        /// <summary>
        /// With these defaults a scan is sent to clients but not saved; SpectrumDataCache caches a
        /// scan when either of the two flags is true.
        /// </summary>
        [DataMember] public bool SaveToDB { get; set; } = false;
        [DataMember] public bool SendToClient { get; set; } = true;
        [DataMember] public int ScanNumber { get; set; } = 0;
        [DataMember] public int DBReportID { get; set; } = 0;
        [DataMember] public int DBGroupID { get; set; } = 0;
    }

    [Serializable]
    [DataContract]
    public class SpectrumXYDataParts
    {
        [DataMember] public byte[] Data { get; set; } = null;
    }

    [Serializable]
    [DataContract]
    public class SpectrumScanNoEventData : EventData
    {
        [DataMember] public int ScanNumber = 0;
    }
}
