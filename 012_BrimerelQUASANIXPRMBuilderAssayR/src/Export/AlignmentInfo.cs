/*
 * Summarizes how a set of raw files was acquired. The constructor reads each file's scan
 * definitions once through FindScanFilters and keys them by path. From that map it derives
 * read-only flags: whether MS or wide-window DIA definitions repeat across files, whether only
 * narrow DIA windows are used, whether any MS3 scans exist, and whether narrow DIA windows are
 * split across files without overlap. It also records the latest end time. Files are compared in
 * dictionary enumeration order, each against the one before it.
 */
using Brimerel.QUASANIX.Common.SignalProcessing;
using RetentionTimeAlignment;

using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;


using BrimerelFisher.CommonCore.Data.Interfaces;
using BrimerelFisher.CommonCore.Data.Business;



namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement.Export
{
    public class AlignmentInfo
    {
        /// <summary>
        /// Order matters here: RawFileToScanDefs must be assigned first, because
        /// CalcDIASmallWindowOnly reads the property rather than taking the map as an argument.
        /// </summary>
        public AlignmentInfo(List<string> raw_files, ControlParams control_params, ProgressReporter progress_reporter = null)
        {
            this.RawFileToScanDefs = GetScanDefsByRawFile(raw_files, control_params, progress_reporter);
            this.IsDIASmallWindowOnly = CalcDIASmallWindowOnly(control_params.MinimumIsolationWidth);
            this.HasAlignmentScans = CalcHasAlignmentScans(this.RawFileToScanDefs, control_params);
            this.HasMS3Scans = HasMS3Acquisitions(this.RawFileToScanDefs);
            this.IsGPF = CalcIsGPF(this.RawFileToScanDefs, control_params.MinimumIsolationWidth);
            // With no files, EndTimeMin keeps its default of 0. Otherwise it is the largest end
            // time of any file, floored to one decimal and never below 0.1. For example, 59.97
            // gives Floor(599.7)/10 = 59.9, and 0.04 floors to 0 and is raised to 0.1.
            if (RawFileToScanDefs.Count > 0)
            {
                EndTimeMin = 0;
                foreach (var i in RawFileToScanDefs)
                {
                    EndTimeMin = Math.Max(EndTimeMin, i.Value.EndTimeMin);
                }
                double rounded_tempt = Math.Floor(EndTimeMin * 10) / 10;
                EndTimeMin = Math.Max(0.1, rounded_tempt);
            }
        }

        public double EndTimeMin { get; }

        public Dictionary<string, RawFileScanDefs> RawFileToScanDefs { get; }
        public bool HasAlignmentScans { get;  }
        public bool IsDIASmallWindowOnly {get;}
        public bool HasMS3Scans{ get; }
        public bool IsGPF { get; }
        /// <summary>
        /// Returns true as soon as any file lists an MS3 scan definition, and false for an empty
        /// map.
        /// </summary>
        private bool HasMS3Acquisitions(Dictionary<string, RawFileScanDefs> raw_file_to_filters)
        {
            foreach (var value in raw_file_to_filters.Values)
            {
                if (value.MS3.Count > 0) { return true;  }
            }
            return false;
        }
        /// <summary>
        /// Returns true when either the MS definitions or the DIA definitions wider than
        /// MinimumIsolationWidth stay consistent across all files. For that, every file must have
        /// some, and each file must contain every definition of the file before it. Containment is
        /// checked one way only, so a later file may add definitions, and a flag that turns false
        /// stays false. An empty map gives false.
        /// </summary>
        private bool CalcHasAlignmentScans(Dictionary<string, RawFileScanDefs> raw_file_to_filters, ControlParams control_params)
        {
            if (raw_file_to_filters.Count == 0) { return false; }
            bool consistent_ms = true;
            bool consistent_dia = true;

            // require consistency in acquisition type
            bool initialized = false;
            RawFileScanDefs prev = null;
            foreach (var value in raw_file_to_filters.Values)
            {
                if (value.MS.Count == 0) { consistent_ms = false; }

                var dia_list = value.GetDIAScanDefsGreaterThan(control_params.MinimumIsolationWidth);
                if (dia_list.Count == 0) { consistent_dia = false; }

                if (initialized)
                {
                    foreach (var i in prev.MS)
                    {
                        if (!value.MS.Contains(i))
                        {
                            consistent_ms = false;
                            break;
                        }
                    }
                    foreach (var i in prev.GetDIAScanDefsGreaterThan(control_params.MinimumIsolationWidth))
                    {
                        if (!dia_list.Contains(i))
                        {
                            consistent_dia = false;
                            break;
                        }
                    }
                }
                else
                {
                    initialized = true;
                }

                prev = value;
            }

            return consistent_ms || consistent_dia;
        }
        /// <summary>
        /// Reports progress before each file as the share already done, so 4 files report 0, 25, 50
        /// and 75, then 100 at the end. A repeated path overwrites its earlier entry. An empty list
        /// skips the loop, so no division by zero occurs and only 100 is reported.
        /// </summary>
        private static Dictionary<string, RawFileScanDefs> GetScanDefsByRawFile(List<string> raw_files, ControlParams control_params, ProgressReporter progress_reporter = null)
        {
            Dictionary<string, RawFileScanDefs> raw_file_to_scandefs = new Dictionary<string, RawFileScanDefs>();
            int total_num_files = raw_files.Count;
            int num_files = 0;
            foreach (string raw_path in raw_files)
            {
                Utilities.ReportProgressMessage(progress_reporter, $"Checking Acquisition Type for {System.IO.Path.GetFileName(raw_path)}", false);
                double progress = (double)num_files / total_num_files * 100;
                Utilities.ReportProgressAmount(progress_reporter, (int)progress);

                raw_file_to_scandefs[raw_path] = FindScanFilters.FindFilters(raw_path, control_params);
                ++num_files;
            }
            Utilities.ReportProgressAmount(progress_reporter, 100);

            return raw_file_to_scandefs;
        }
        /// <summary>
        /// Returns true only when there are at least two files, and each has narrow DIA definitions
        /// below width_threshold that pass AreScanDefsSameSpaced. No precursor m/z value may appear
        /// in more than one file. For example, files with centres {400, 410} and {420, 430} give
        /// true, but adding 410 to the second gives false.
        /// </summary>
        private bool CalcIsGPF(Dictionary<string, RawFileScanDefs> file_to_scandefs, double width_threshold)
        {
            if (file_to_scandefs.Count < 2) { return false; }
            HashSet<double> ranges_so_far = new HashSet<double>();

            foreach (var file_and_scandefs in file_to_scandefs)
            {
                var scandefs = file_and_scandefs.Value;
                var dia_scandefs = scandefs.GetDIAScanDefsLessThan(width_threshold);
                if (dia_scandefs.Count == 0) { return false; }
                if (!scandefs.AreScanDefsSameSpaced(dia_scandefs))
                {
                    return false;
                }
                HashSet<double> ranges = new HashSet<double>();
                foreach (var scandef in dia_scandefs)
                {
                    ranges.Add(scandef.PrecursorMz);
                }

                var intersection = ranges_so_far.Intersect(ranges).ToList();
                if (intersection.Count() > 0)
                {
                    return false;
                }
                foreach (var r in ranges)
                {
                    ranges_so_far.Add(r);
                }
            }

            return true;
        }
        /// <summary>
        /// Returns true only when every file's narrow definitions pass AreScanDefsSameSpaced, and
        /// every file has a window width at or below width_threshold. Each file's narrow
        /// definitions must also include all of the previous file's, and at least one file must
        /// lack any width at or above the threshold. With a threshold of 10, files that all have
        /// only width 4 give true. If every file also has a width-20 window, the result is false.
        /// </summary>
        private bool CalcDIASmallWindowOnly(double width_threshold)
        {
            if (RawFileToScanDefs.Count == 0) { return false;  }
            // require consistency in acquisition type
            bool only_wide_else_small = true;
            bool only_small_else_wide = true;

            bool scan_defs_samespaced = true;

            bool initialized = false;
            RawFileScanDefs prev = null;
            foreach (var value in RawFileToScanDefs.Values)
            {
                var dia_window_key_values = value.GetDIAFiltersByIsolationWidth();
                if (dia_window_key_values.Count == 0)
                {
                    only_wide_else_small = false;
                    only_small_else_wide = false;
                    // A file with no DIA filters clears both flags, so the result is false
                    // whatever the other files hold.
                    break;
                }

                only_small_else_wide &= dia_window_key_values.Keys.Any(x => x >= width_threshold);
                only_wide_else_small &= dia_window_key_values.Keys.Any(x => x <= width_threshold);

                var current_dia_list = value.GetDIAScanDefsLessThan(width_threshold);
                if (!value.AreScanDefsSameSpaced(current_dia_list))
                {
                    scan_defs_samespaced = false;
                }

                if (initialized)
                {
                    foreach (var i in prev.GetDIAScanDefsLessThan(width_threshold))
                    {
                        if (!current_dia_list.Contains(i))
                        {
                            only_wide_else_small = false;
                            break;
                        }
                    }
                }
                else
                {
                    initialized = true;
                }

                prev = value;
            }

            return scan_defs_samespaced && only_wide_else_small && !only_small_else_wide;
        }
    }

    
}
