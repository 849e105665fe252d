/*
 * Keeps spectra by scan number until they are taken, and separately keeps the most recent scan
 * whatever its flags. AddLatestScanData uses the trailer to decide whether a scan is cached, and
 * RemoveScanData hands a cached scan out once, falling back to the latest scan.
 */
using System.Collections.Concurrent;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.Log;

namespace Brimerel.QUASANIX.Framework.Spectrum
{
    internal class SpectrumDataCache : InfinityMarshalByRefObject, ISpectrumDataCache
    {
        private ConcurrentDictionary<int, SpectrumEventData> _spectrumToClient = new ConcurrentDictionary<int, SpectrumEventData>();
        private SpectrumEventData _latestScan = null;

        public void Reset()
        {
            // Replaces the dictionary instead of clearing it, and forgets the latest scan.
            _spectrumToClient = new ConcurrentDictionary<int, SpectrumEventData>();
            _latestScan = null;
        }

        public void AddLatestScanData(SpectrumEventData sd)
        {
            _latestScan = sd;
            // A scan is cached when it is to be saved or sent to clients, which is the case with
            // default trailer flags; otherwise any older entry under the same scan number is
            // dropped.
            if ((sd.Trailer.SaveToDB == true) || (sd.Trailer.SendToClient == true))
            {
                _spectrumToClient[sd.Trailer.ScanNumber] = sd;
            }
            else
            {
                SpectrumEventData data = null;
                _spectrumToClient.TryRemove(sd.Trailer.ScanNumber, out data);
            }
        }

        public SpectrumEventData RemoveScanData(int scanNo)
        {
            SpectrumEventData data = null;
            if (_spectrumToClient.TryRemove(scanNo, out data) == false)
            {
                // The field is read once so the check and the returned value refer to the same
                // scan. Example: scan 7 with both flags false is never cached, yet
                // RemoveScanData(7) still returns it until scan 8 becomes the latest, and returns
                // null after that.
                SpectrumEventData se = _latestScan;
                if ((se != null) && (se.Trailer.ScanNumber == scanNo))
                {
                    data = se;
                }
            }

            return data;
        }

        /// <summary>
        /// Zero when no scan has arrived since creation or Reset.
        /// </summary>
        public int LatestScanNo { get { SpectrumEventData sed = _latestScan; return (sed != null) ? sed.Trailer.ScanNumber : 0; } }

        /// <summary>
        /// Counts only cached entries, not the latest scan held on its own.
        /// </summary>
        public int Count { get { return _spectrumToClient.Count; } }
    }
}
