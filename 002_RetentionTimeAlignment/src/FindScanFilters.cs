/*
 * Opens a raw file and collects the scan definitions used for alignment, returned as sets of
 * AlignmentScanDefinition or as a RawFileScanDefs collector. Each public method takes a file name,
 * opens a reader and passes it to the private overload of the same name. The MS1 and all-filter
 * variants read the file's filter list directly. The DIA and FindFilters variants walk scans one
 * by one from the first spectrum, feeding each scan's filter to a RawFileScanDefs until it reports
 * nothing new after the minimum search count or the maximum scan number is reached.
 */
namespace RetentionTimeAlignment
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BrimerelFisher.CommonCore.Data;
    using BrimerelFisher.CommonCore.Data.FilterEnums;
    using BrimerelFisher.CommonCore.Data.Interfaces;


    public static class FindScanFilters
    {
        /// <summary>
        /// This is the minimum number of spectra for searching to stop looking for a cycle
        /// </summary>
        public const int MIN_SEARCH_SPECTRA_FOR_CYCLE = 500;

        /// <summary>
        /// This is the maximum number of spectra to examine to find a cycle
        /// </summary>
        public const int MAX_SEARCH_SPECTRA_FOR_CYCLE = 2000;

        /// <summary>
        /// Only filters whose MS order is plain MS are kept; because the result is a hash set,
        /// equal definitions are stored once.
        /// </summary>
        private static HashSet<AlignmentScanDefinition> FindMS1Filters(IRawDataPlus reader, ControlParams control_params)
        {
            var scan_filter_set = new HashSet<AlignmentScanDefinition>();

            foreach (var filter in reader.GetFilters())
            {
                if (filter.MSOrder == MSOrderType.Ms)
                {
                    scan_filter_set.Add(new AlignmentScanDefinition(filter, control_params));
                }
            }

            return scan_filter_set;
        }

        /// <summary>
        /// Returns every MS1 definition from the file's filter list, not a single one.
        /// </summary>
        public static HashSet<AlignmentScanDefinition> FindFirstMS1Filter(string raw_file_name, ControlParams control_params)
        {
            var reader = Brimerel.QUASANIX.Common.SignalProcessing.Utilities.OpenRawFile(raw_file_name);
            return FindMS1Filters(reader, control_params);
        }

        private static HashSet<AlignmentScanDefinition> FindDIAFilters(IRawDataPlus reader, ControlParams control_params)
        {
            var scan_def = new RawFileScanDefs(control_params, reader.RunHeader.EndTime);
            var rh = reader.RunHeader;
            // The upper bound is an absolute scan number, not a count: a file with 10,000 scans
            // starting at scan 1 is read at most through scan 2000.
            for (int i = rh.FirstSpectrum; i <= Math.Min(MAX_SEARCH_SPECTRA_FOR_CYCLE, rh.LastSpectrum); i++)
            {
                var filter = reader.GetFilterForScanNumber(i);
                // A false return from AddFilter ends the walk only once the scan number is above
                // MIN_SEARCH_SPECTRA_FOR_CYCLE (500); a false return at scan 300 is ignored and
                // the walk continues.
                if (!scan_def.AddFilter(filter))
                {
                    if (i > MIN_SEARCH_SPECTRA_FOR_CYCLE)
                    {
                        break;
                    }
                }
            }

            // The DIA definitions returned for control_params.MinimumIsolationWidth start the
            // result set, and the MS definitions collected during the same walk are added after
            // them.
            var result_set = scan_def.GetDIAScanDefsGreaterThan(control_params.MinimumIsolationWidth).ToHashSet();

            if (scan_def.MS.Count > 0)
            {
                foreach (var ms_def in scan_def.MS)
                {
                    result_set.Add(ms_def);
                }
            }

            return result_set;
        }

        public static HashSet<AlignmentScanDefinition> FindDIAFilters(string raw_file_name, ControlParams control_params)
        {
            var reader = Brimerel.QUASANIX.Common.SignalProcessing.Utilities.OpenRawFile(raw_file_name);
            return FindDIAFilters(reader, control_params);
        }

        /// <summary>
        /// Unlike FindMS1Filters, every filter in the file's filter list is kept, whatever its MS
        /// order.
        /// </summary>
        private static HashSet<AlignmentScanDefinition> FindAllFilters(IRawDataPlus reader, ControlParams control_params)
        {
            var scan_filter_set = new HashSet<AlignmentScanDefinition>();

            foreach (var filter in reader.GetFilters())
            {
                scan_filter_set.Add(new AlignmentScanDefinition(filter, control_params));
            }

            return scan_filter_set;
        }

        public static HashSet<AlignmentScanDefinition> FindAllFilters(string raw_file_name, ControlParams control_params)
        {
            var reader = Brimerel.QUASANIX.Common.SignalProcessing.Utilities.OpenRawFile(raw_file_name);
            return FindAllFilters(reader, control_params);
        }

        /// <summary>
        /// Runs the same bounded scan walk as FindDIAFilters but returns the collector itself, so
        /// the caller can read the MS or DIA definitions from it.
        /// </summary>
        private static RawFileScanDefs FindFilters(IRawDataPlus reader, ControlParams control_params)
        {
            var rh = reader.RunHeader;
            var scan_def = new RawFileScanDefs(control_params, reader.RunHeader.EndTime);
            for (int i = rh.FirstSpectrum; i <= Math.Min(MAX_SEARCH_SPECTRA_FOR_CYCLE, rh.LastSpectrum); i++)
            {
                var filter = reader.GetFilterForScanNumber(i);
                if (!scan_def.AddFilter(filter))
                {
                    if (i > MIN_SEARCH_SPECTRA_FOR_CYCLE)
                    {
                        break;
                    }
                }
            }

            return scan_def;
        }

        public static RawFileScanDefs FindFilters(string raw_file_name, ControlParams control_params)
        {
            var reader = Brimerel.QUASANIX.Common.SignalProcessing.Utilities.OpenRawFile(raw_file_name);
            return FindFilters(reader, control_params);
        }
    }
}
