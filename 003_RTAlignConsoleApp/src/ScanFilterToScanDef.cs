/*
 * Builds alignment scan definitions for the requested filter strings by reading a raw file's
 * per-scan filters. It keeps one definition per matching filter, built with the given control
 * parameters. Processing stores the result as the selected scan definitions.
 */
using RetentionTimeAlignment;
using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.QUASANIX.Common.SignalProcessing;
using BrimerelFisher.CommonCore.Data.Business;
using BrimerelFisher.CommonCore.Data.Interfaces;

namespace RTAlignConsoleApp
{
    /// <summary>
    /// Functions for converting a collection of filter strings to a collection of AlignmentScanDefinitions
    /// </summary>
    public static class ScanFilterToScanDef
    {
        /// <summary>
        /// Converts filter strings to AlignmentScanDefinitions
        /// </summary>
        /// <param name="raw_file_name"></param>
        /// <param name="control_params"></param>
        /// <param name="desired_scan_filters"></param>
        /// <returns></returns>
        public static HashSet<AlignmentScanDefinition> Convert(string raw_file_name,
            ControlParams control_params, HashSet<string> desired_scan_filters)
        {
            HashSet<AlignmentScanDefinition> desired_scan_defs = new HashSet<AlignmentScanDefinition>();

            IRawDataPlus raw_file_access = Utilities.OpenRawFile(raw_file_name);

            RunHeader run_header = raw_file_access.RunHeader;
            // Only scans up to number 2000 are examined. A file with scans 1–5000 is read for
            // 1–2000 only, so a filter that first appears later is not found.
            for (int scan = run_header.FirstSpectrum; scan <= Math.Min(run_header.LastSpectrum, 2000); scan++)
            {
                IScanFilter scan_filter = raw_file_access.GetFilterForScanNumber(scan);
                // Matching uses the exact filter text.
                if (desired_scan_filters.Contains(scan_filter.ToString()))
                {
                    desired_scan_defs.Add(new AlignmentScanDefinition(scan_filter, control_params));
                }
            }

            return desired_scan_defs;
        }
    }
}
