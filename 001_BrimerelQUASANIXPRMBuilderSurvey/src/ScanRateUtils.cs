/*
 * Estimates scan time in milliseconds from a scan rate index and a mass range: the per-Da time for
 * that index times the range, plus a fixed 3.5 ms overhead. Example: index 0 over 1300 Da gives
 * 0.030 × 1300 + 3.5 = 42.5 ms. An index outside 0-3 throws ApplicationException.
 */
using System;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.PRMBuilder.SurveyCreator
{
    public static class ScanRateUtils
    {
        private const double OVERHEAD_MSEC = 3.5;

        private static Dictionary<int, double> idx_to_scan_rate_msecda = new Dictionary<int, double>
        {
            {0, 0.030 },
            {1, 0.015 },
            {2, 0.008 },
            {3, 0.005 }
        };

        private static double GetScanSpeed(int scan_rate_idx)
        {
            if (!idx_to_scan_rate_msecda.ContainsKey(scan_rate_idx))
                throw new ApplicationException(string.Format("Scan rate index {0} is invalid", scan_rate_idx));
            return idx_to_scan_rate_msecda[scan_rate_idx];
        }

        public static double ScanRangeToTime(int scan_rate_idx, double scan_range_da)
        {
            return (GetScanSpeed(scan_rate_idx) * scan_range_da) + OVERHEAD_MSEC;
        }
    }
}
