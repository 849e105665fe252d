/*
 * Works out, for each targeted DIA precursor, how strongly its fragment signal shows up in the DIA
 * isolation windows next to its own, and uses that to size isolation windows and group precursors
 * into acquisitions. SetNeighborInformation groups precursors by raw file and reads the file's
 * evenly spaced DIA scan filters into a DIAInfo. It then maps each precursor to its window and
 * scan range, and CreateTDIAPrecursor correlates the precursor's median trace with fragment
 * chromatograms from the three windows on either side; the results are cached in a .tdbin file
 * beside the raw file. SetPrecursorIsolationExtents reads those per-window areas and correlations
 * to widen each precursor's isolation extent. CreateAcquisitions2 bins precursor m/z with MZIdx
 * and merges precursors that share isolation bins and overlapping retention windows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.QUASANIX.Common.SignalProcessing;
using RetentionTimeAlignment;
using BrimerelFisher.CommonCore.Data.Interfaces;
using BrimerelFisher.CommonCore.Data;
using BrimerelFisher.CommonCore.Data.Business;
using System.Diagnostics;
using Brimerel.QUASANIX.PRMBuilder.AssayRefinement.Export;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    /// <summary>
    /// Maps m/z values onto a grid of equally wide bins, with bin i at minimumMass + i *
    /// widthPerBin; CreateAcquisitions2 compares precursor bins against a range of isolation-edge
    /// bins.
    /// </summary>
    public class MZIdx
    {
        /// <summary>
        /// Position of bin 0; any mass below it maps to bin 0, because the clamped lower candidate
        /// is then always nearer than bin 1.
        /// </summary>
        private double _minimumMass;
        private double _widthPerBin;

        public MZIdx(double minimumMass, double widthPerBin)
        {
            _minimumMass = minimumMass;
            _widthPerBin = widthPerBin;
        }

        /// <summary>
        /// Truncates the scaled offset to get the lower bin, then returns whichever of it and the
        /// next bin is nearer; an exact midpoint goes to the upper bin because the test is strict.
        /// Example with minimum 400 and width 2: mass 407 gives 3.5, candidates 406 and 408 are
        /// both 1 away, so 4 is returned; mass 406.4 gives 3.
        /// </summary>
        public int BinIdx(double mass)
        {
            // Turns the mass into an integer a bin index.
            int cand1 = (int)Math.Max(0.0, ((mass - _minimumMass) / _widthPerBin)); // If it were 3.2, then 3 wins.
            int cand2 = cand1 + 1; // If it were 3.2, then 4 wins.
            // Make sure the mass is rounded to the closest bin.
            double cand1_bin_mass = this.IdxToMass(cand1);
            double cand2_bin_mass = this.IdxToMass(cand2);

            double cand1_dist = Math.Abs(cand1_bin_mass - mass);
            double cand2_dist = Math.Abs(cand2_bin_mass - mass);

            if (cand1_dist < cand2_dist)
            {
                return cand1;
            }
            else
            {
                return cand2;
            }
        }

        /// <summary>
        /// Inverse of BinIdx for bin positions: with minimum 400 and width 2, index 3 maps to 406.
        /// </summary>
        public double IdxToMass(int idx)
        {
            return _minimumMass + idx * _widthPerBin;
        } 
    }

    public static class TargetedDIA
    {
        #region constants

        /// <summary>
        /// GetNonAlignmentDIAFilters drops scan filters with this isolation width or wider, and
        /// those with a width of zero or less, so only the narrow DIA windows are considered.
        /// </summary>
        private const float MAX_DIA_ISOLATION_WIDTH = 8f;

        public const string TDIA_SERIALIZED_NAME_EXT = ".tdbin";

        /// <summary>
        /// Offsets run from -3 to +3 around a precursor's own window, giving the seven columns of
        /// NUM_NEIGHBOR_STEPS with the own window at column CENTER_BIN_IDX; the three constants
        /// must stay consistent.
        /// </summary>
        private const int NUM_NEIGHBOR_BINS = 3;
        private const int CENTER_BIN_IDX = 3;
        private const int NUM_NEIGHBOR_STEPS = 7;
        /// <summary>
        /// Half-width in m/z of each extracted fragment chromatogram, so product m/z 500.0 is
        /// extracted from 499.75 to 500.25.
        /// </summary>
        private const double FragTolerance = 0.25;
        /// <summary>
        /// Slope and intercept of the m/z grid used by ValidateMZBinSize and ConvertToOptimizedMZ.
        /// </summary>
        public const double OPT_DIA_SLOPE = 1.00045475;
        public const double OPT_DIA_INT = 0.40;

        #endregion


        /// <summary>
        /// Ordered DIA windows of one raw file: WindowCenters[i] and ScanFilters[i] describe the
        /// same window, and the two dictionaries translate between a filter string and that
        /// position. Since GetDIAFilters sorts by m/z, positions i-1 and i+1 are the adjacent
        /// windows that CreateTDIAPrecursor samples. A repeated filter string keeps its later index
        /// in FilterToIndex.
        /// </summary>
        private class DIAInfo
        {
            public Dictionary<string, int> FilterToIndex { get; } = new Dictionary<string, int>();
            public Dictionary<int, string> IndexToFilter { get; } = new Dictionary<int, string>();

            public float IsolationWidth { get; }
            public float[] WindowCenters { get; }
            public string[] ScanFilters { get; }

            public DIAInfo(float isolationWidth, float[] windowCenters, string[] scan_filters)
            {
                this.IsolationWidth = isolationWidth;
                this.WindowCenters = windowCenters;
                this.ScanFilters = scan_filters;
                for (int i = 0; i < this.ScanFilters.Length; i++)
                {
                    this.FilterToIndex[this.ScanFilters[i]] = i;
                    this.IndexToFilter[i] = this.ScanFilters[i];
                }
            }
        }

        /// <summary>
        /// Scan filter of a precursor's own DIA window plus the scan-number range to extract;
        /// LastIndex is one past the scan at the trace's last time.
        /// </summary>
        private class PrecExtractInfo
        {
            public string Filter { get; }
            public int FirstIndex { get; }
            public int LastIndex { get; }

            public PrecExtractInfo(string filter, int firstIndex, int lastIndex)
            {
                this.Filter = filter;
                this.FirstIndex = firstIndex;
                this.LastIndex = lastIndex;
            }
        }

        /// <summary>
        /// Minimal chromatogram request for the raw file reader, with one filter and one m/z range;
        /// the other settings keep their default values.
        /// </summary>
        public class ChromSettings : IChromatogramSettings
        {
            public int MassRangeCount { get; } = 1;

            public ChromSettings(string filter, BrimerelFisher.CommonCore.Data.Business.Range mass_range)
            {
                this.Filter = filter;
                this.MassRanges = new BrimerelFisher.CommonCore.Data.Business.Range[1];
                this.MassRanges[0] = mass_range;
            }

            public double DelayInMin { get; }
            public string Filter { get; }
            public double FragmentMass { get; }
            public bool IncludeReference { get; }
            public BrimerelFisher.CommonCore.Data.Business.Range[] MassRanges { get; }
            public TraceType Trace { get; }
        }

        #region organize_files_by_folder

        /// <summary>
        /// Keys each full path by its file name, so precursors that carry only a file name can be
        /// matched to a path; when two paths share a file name, the later path wins.
        /// </summary>
        private static Dictionary<string, string> GetNameToPathMap(List<string> paths)
        {
            var ret = new Dictionary<string, string>();
            foreach (var path in paths)
            {
                var path1 = System.IO.Path.GetFileName(path);
                ret[path1] = path;
            }

            return ret;
        }

        /// <summary>
        /// Groups precursors by full raw file path. A precursor whose FileName matches none of the
        /// given paths stops the whole grouping with an ApplicationException rather than being
        /// skipped.
        /// </summary>
        private static Dictionary<string, List<Precursor>> OrganizePrecursorsByFile(List<Precursor> precursors, System.Collections.Generic.List<string> full_raw_file_paths)
        {
            Dictionary<string, string> name_to_path_map = GetNameToPathMap(full_raw_file_paths);
            Dictionary<string, List<Precursor>> precs_by_path = new Dictionary<string, List<Precursor>>();

            foreach (Precursor precursor in precursors)
            {
                var file_name = precursor.FileName;
                if (name_to_path_map.ContainsKey(file_name) == false)
                {
                    throw new ApplicationException($"Could not find path {file_name} in map");
                }
                var full_path = name_to_path_map[file_name];

                if (precs_by_path.ContainsKey(full_path) == false)
                {
                    precs_by_path[full_path] = new List<Precursor>();
                }
                precs_by_path[full_path].Add(precursor);
            }

            return precs_by_path;
        }

        #endregion

        #region getting_dia_info

        /// <summary>
        /// Asks RetentionTimeAlignment for the file's DIA scan definitions using fixed extraction
        /// settings, then keeps only the narrow windows, sorted by precursor m/z.
        /// </summary>
        private static List<RetentionTimeAlignment.AlignmentScanDefinition> GetDIAFilters(string raw_file)
        {
            ControlParams control_params = new ControlParams(0.250125f, 0f, 9, HaarType.None, ExtractionType.DIA, -1f);
            return GetNonAlignmentDIAFilters(RetentionTimeAlignment.FindScanFilters.FindDIAFilters(raw_file, control_params));
        }

        /// <summary>
        /// Drops definitions whose width is MAX_DIA_ISOLATION_WIDTH or more or not positive,
        /// removes duplicates through the HashSet, and sorts by ascending PrecursorMz. The order
        /// matters: AreTDIAFilters compares consecutive entries, and DIAInfo treats neighbouring
        /// list positions as neighbouring windows.
        /// </summary>
        private static List<AlignmentScanDefinition> GetNonAlignmentDIAFilters(HashSet<AlignmentScanDefinition> all_dia_filters)
        {
            HashSet<AlignmentScanDefinition> new_filters = new HashSet<AlignmentScanDefinition>();
            foreach (var scan_def in all_dia_filters)
            {
                if (scan_def.IsolationWidth >= MAX_DIA_ISOLATION_WIDTH)
                {
                    continue;
                }
                else if (scan_def.IsolationWidth <= 0)
                {
                    continue;
                }
                new_filters.Add(scan_def);
            }
            return new_filters.ToList().OrderBy(x => x.PrecursorMz).ToList();
        }

        /// <summary>
        /// Returns false at the first raw file whose filtered DIA definitions fail AreTDIAFilters;
        /// with no raw files at all it returns true.
        /// </summary>
        public static bool AreAllFilesTDIA(AlignmentInfo info)
        {
            foreach (var rf in info.RawFileToScanDefs.Values)
            {
                var non_al_filters = GetNonAlignmentDIAFilters(rf.DIA);
                bool result = AreTDIAFilters(non_al_filters);
                if (result == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Takes the isolation width from the first window only, which assumes equal widths as
        /// AreTDIAFilters checks; First throws if the file has no qualifying DIA filters.
        /// </summary>
        private static DIAInfo GetDIAInfo(string raw_file)
        {
            var scaninfos = GetDIAFilters(raw_file).ToList().ToArray();
            var precmzs = scaninfos.Select(x => x.PrecursorMz).ToArray();
            var scan_filters = scaninfos.Select(x => x.ScanFilter).ToArray();

            DIAInfo info = new DIAInfo(scaninfos.First().IsolationWidth, precmzs, scan_filters);

            return info;
        }

        private static string GetScanFilterForPrec(Precursor precursor, DIAInfo dia_info)
        {
            // Make sure the precursor is within range
            double iso_width_half = dia_info.IsolationWidth / 2;

            // Returns the filter of the first window whose closed range, centre ± half width,
            // contains the precursor m/z. With width 4 and centres 500 and 504, m/z 502 lies on
            // both edges, and the 500 window wins because windows are in ascending order. No match
            // returns an empty string, which GetPrecExtractInfo uses to drop the precursor.
            for (int i = 0; i < dia_info.WindowCenters.Length; i++)
            {
                var win_center = dia_info.WindowCenters[i];

                if (precursor.Mz >= (win_center - iso_width_half) &&
                    precursor.Mz <= (win_center + iso_width_half))
                {
                    return dia_info.ScanFilters[i];
                }
            }

            return string.Empty;
        }

        private static List<Tuple<Precursor, PrecExtractInfo>> GetPrecExtractInfo(string raw_file, DIAInfo dia_info, List<Precursor> precs, RefinementParams refinement_params)
        {
            _ = refinement_params.LCPeakWidthSec.Value;

            IRawDataPlus rf = Utilities.OpenRawFile(raw_file);

            List<Tuple<Precursor, PrecExtractInfo>> ret = new List<Tuple<Precursor, PrecExtractInfo>>();

            foreach (Precursor prec in precs)
            {
                // Column 0 of MedianTrace holds times. Its first and last rows bound the scan
                // range, and one is added to the last scan number.
                double first_scan_time = prec.MedianTrace[0, 0];
                double last_scan_time = prec.MedianTrace[Accord.Math.Matrix.Rows(prec.MedianTrace) - 1, 0];

                int scan_1 = rf.ScanNumberFromRetentionTime(first_scan_time);
                int scan_2 = rf.ScanNumberFromRetentionTime(last_scan_time) + 1;

                string scan_filter = GetScanFilterForPrec(prec, dia_info);
                // Precursors outside every DIA window get no entry, so they receive no TDIA data
                // and do not advance the progress counter in SetNeighborInformation.
                if (string.IsNullOrEmpty(scan_filter) == false)
                {
                    ret.Add(new Tuple<Precursor, PrecExtractInfo>(prec, new PrecExtractInfo(scan_filter, scan_1, scan_2)));
                }
            }

            return ret;
        }

        #endregion

        // The list will not include filters with isolation width 8
        public static bool IsDIAFile(string raw_file)
        {
            // Applies the equal-width, evenly spaced check to one raw file's filtered and sorted
            // DIA windows.
            var scan_filters = GetDIAFilters(raw_file);
            bool ret = AreTDIAFilters(scan_filters);
            return ret;
        }

        // The list will not include filters with isolation width 8
        public static bool AreTDIAFilters(List<AlignmentScanDefinition> dia_filters)
        {
            // A file with no qualifying windows is not treated as targeted DIA.
            if (dia_filters.Count == 0)
            {
                return false;
            }

            float first_width = dia_filters.First().IsolationWidth;

            // Make sure all widths are the same
            if (!dia_filters.All(x => Utilities.NearlyEqual(first_width, x.IsolationWidth, 0.01)))
            {
                return false;
            }

            // Consecutive window centres must be spaced by the isolation width, so the windows
            // tile m/z without gaps or overlap. Width 4 with centres 500, 504 and 508 gives
            // differences 4 and 4 and passes, and a single window yields no differences and also
            // passes. The list must already be sorted by PrecursorMz, as GetNonAlignmentDIAFilters
            // returns it.
            var dist = dia_filters;

            List<double> diffs = new List<double>();
            for (int i = 1; i < dist.Count; i++)
            {
                float mz_dist = dist[i].PrecursorMz - dist[i - 1].PrecursorMz;
                diffs.Add(mz_dist);
            }

            var ret = diffs.All(x => Utilities.NearlyEqual(first_width, x, 0.01));

            return ret;
        }

        /// <summary>
        /// Takes the index of the smallest value from Convolution.SquaredDiff and subtracts
        /// vec2.Length - 1, so an argmin at that index means offset 0. GetAlignedVectors uses a
        /// positive result to skip that many leading points of the first vector.
        /// </summary>
        public static int VectorOffset(double[] vec1, double[] vec2)
        {
            var diff = Convolution.SquaredDiff(vec1, vec2);
            int middle = vec2.Length - 1;
            var argmin = Accord.Math.Matrix.ArgMin<double>(diff);
            return argmin - middle;
        }

        /// <summary>
        /// Drops the first offset entries of vec1 and stops at whichever ends first, vec1 or vec2
        /// shifted by offset, then cuts vec2 to the same length. Example: lengths 10 and 8 with
        /// offset 3 give ending 10, so vec1 keeps 7 entries from index 3 and vec2 keeps its first
        /// 7.
        /// </summary>
        public static void GetSubVectors(double[] vec1, double[] vec2, int offset, out double[] vec1_new, out double[] vec2_new)
        {
            var ending = Math.Min(vec2.Length + offset, vec1.Length);
            vec1_new = Accord.Math.Matrix.Get<double>(vec1, offset, ending);
            vec2_new = Accord.Math.Matrix.Get(vec2, 0, vec1_new.Length);
        }

        /// <summary>
        /// Builds the cache path beside the raw file with the extension replaced, so sample.raw
        /// becomes sample.tdbin in the same folder. Applying it to a path that already ends in
        /// .tdbin returns the same path.
        /// </summary>
        public static string GetSerializedTDIAName(string raw_file_path)
        {
            var dir = System.IO.Path.GetDirectoryName(raw_file_path);
            var new_name = dir + System.IO.Path.DirectorySeparatorChar +
                System.IO.Path.GetFileNameWithoutExtension(raw_file_path) + TargetedDIA.TDIA_SERIALIZED_NAME_EXT;
            return new_name;
        }

        /// <summary>
        /// Key under which a precursor is stored in and looked up from a TDIAFile; two precursors
        /// with equal compound name and charge share a key.
        /// </summary>
        public static string GetTDIAPrecursorName(Precursor prec)
        {
            return $"{prec.CompoundName}_{prec.Z}";
        }

        /// <summary>
        /// Accepts a cached TDIA precursor only if it holds as many transition m/z values as the
        /// precursor has transitions, and ContainsTransMZ finds every product m/z cast to float.
        /// </summary>
        public static bool TDIAHasPrecTransitions(Precursor prec, TDIAPrecursor tdia_prec)
        {
            // This isn't a full test to make sure all of the transitions
            // between the two precursors are the same, but it is good enough
            // right now.
            if (prec.Transitions.Count != tdia_prec.TransitionsMZ.Length)
            {
                return false;
            }

            var trans_mzs = prec.Transitions.Select(x => x.ProductMz).ToArray();
            for (int i = 0; i < prec.Transitions.Count; i++)
            {
                if (tdia_prec.ContainsTransMZ((float)prec.Transitions[i].ProductMz) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// This function gets the aligned vectors for the TDIA repsone and precursor response. The aligned precursor response is placed in
        /// vec1_new and the aligned fragment response is placed in vec2_new.
        /// </summary>
        /// <param name="xvec1"></param>
        /// <param name="xvec2"></param>
        /// <param name="yvec1"></param>
        /// <param name="yvec2"></param>
        /// <param name="vec1_new"></param>
        /// <param name="vec2_new"></param>
        /// <returns>Returns the offset, which can be used to determine which vector started beforehand</returns>
        public static int GetAlignedVectors(double[] xvec1, double[] xvec2, double[] yvec1, double[] yvec2, out double[] vec1_new, out double[] vec2_new)
        {
            // The x vectors (times) set the shift, and the y vectors (responses) are cut by it. A
            // positive offset trims the front of yvec1; otherwise yvec2 is trimmed by -offset, and
            // the out arguments are passed swapped so vec1_new still comes from yvec1. An offset
            // of 0 takes the second branch and trims nothing.
            var offset = VectorOffset(xvec1, xvec2);
            if (offset > 0)
            {
                GetSubVectors(yvec1, yvec2, offset, out vec1_new, out vec2_new);
            }
            else
            {
                GetSubVectors(yvec2, yvec1, -offset, out vec2_new, out vec1_new);
            }

            return offset;
        }

        static TDIAPrecursor CreateTDIAPrecursor(IRawDataPlus rf, Precursor prec, PrecExtractInfo extract, DIAInfo dia_info, double lc_peak_width_min)
        {
            // Figure out out what filter index we are going to sample from
            var filter = extract.Filter;
            // Position of the precursor's own window; neighbours are found by adding -3 to +3 to
            // it, which relies on the DIAInfo windows being in m/z order.
            int dia_filter_index = dia_info.FilterToIndex[filter];

            // Column 0 of the median trace is the time axis aligned against chromatogram
            // positions; column 1 is the precursor response correlated against fragment
            // intensities.
            double[] prec_mzs = Accord.Math.Matrix.GetColumn(prec.MedianTrace, 0);
            double[] prec_resps = Accord.Math.Matrix.GetColumn(prec.MedianTrace, 1);
            double[] rt_vec_1, rt_vec_2;
            // One row per transition and one column per window offset, with column 3 as the own
            // window; cells for windows beyond either end of the list stay 0.
            float[,] correlations = Accord.Math.Matrix.Create<float>(prec.Transitions.Count, TargetedDIA.NUM_NEIGHBOR_STEPS, 0);

            float[,] areas = Accord.Math.Matrix.Create(Accord.Math.Matrix.Rows(correlations), Accord.Math.Matrix.Columns(correlations), 0.0f);

            float[] transmzs = Accord.Math.Vector.Create<float>(prec.Transitions.Count, 0);

            // A precursor whose first transition has no raw times gets no TDIA data;
            // SetNeighborInformation skips the null.
            if (prec.Transitions.First().RawTimesMin.Length == 0)
            {
                return null;
            }

            prec.GetChromatograms();

            for (int i = 0; i < prec.Transitions.Count; i++)
            {
                Transition transition = prec.Transitions[i];

                transmzs[i] = (float)transition.ProductMz;

                // Offsets walk from -3 to +3 while idx walks from 0 to 6, so offset -3 fills
                // column 0 and offset 0 fills CENTER_BIN_IDX.
                int neighbor_offset = -NUM_NEIGHBOR_BINS;
                int idx = 0;
                while (neighbor_offset <= NUM_NEIGHBOR_BINS)
                {
                    // Compute the correlation with the neighboring window
                    int neigh_filter_index = dia_filter_index + neighbor_offset;
                    double corr = 0;
                    double tot_signal = 0;
                    // Example: with the own window at index 1, offsets -3 and -2 point before the
                    // list and leave correlation and area at 0.
                    if (neigh_filter_index >= 0 && neigh_filter_index < dia_info.FilterToIndex.Count)
                    {
                        var setting = new ChromSettings(dia_info.IndexToFilter[neigh_filter_index], new BrimerelFisher.CommonCore.Data.Business.Range(transition.ProductMz - TargetedDIA.FragTolerance, transition.ProductMz + TargetedDIA.FragTolerance));

                        // Reads the fragment's chromatogram from the neighbour window over the own
                        // window's scan range, so all seven columns cover the same time span.
                        var data = rf.GetChromatogramData(new IChromatogramSettings[] { setting }, extract.FirstIndex, extract.LastIndex);
                        double[] xvec2 = data.PositionsArray[0];
                        double[] yvec2 = data.IntensitiesArray[0];

                        GetAlignedVectors(prec_mzs, xvec2, prec_resps, yvec2, out rt_vec_1, out rt_vec_2);

                        // When alignment leaves no overlapping points, the cell keeps 0 instead of
                        // correlating empty vectors. Otherwise the area is the summed fragment
                        // intensity over the aligned span.
                        if (rt_vec_1.Length != 0)
                        {
                            corr = Metrics.Correlation(rt_vec_1, rt_vec_2);
                            tot_signal = Accord.Math.Matrix.Sum(rt_vec_2);
                        }
                    }
                    correlations[i, idx] = (float)corr;
                    areas[i, idx] = (float)tot_signal;
                    neighbor_offset++;
                    idx++;
                }
            }

            var tdiap = new TDIAPrecursor(GetTDIAPrecursorName(prec), transmzs, dia_info.IsolationWidth, correlations, areas);
            return tdiap;
        }

        /// <summary>
        /// Fills Precursor.TDIAPrecursor per raw file, reusing matching entries from the file's
        /// .tdbin cache, computing the rest, and then rewriting the cache. Returns only the
        /// precursors that received TDIA data in this call. If the parameters say not all files are
        /// targeted DIA, it returns an empty list and changes nothing.
        /// </summary>
        public static List<Precursor> SetNeighborInformation(List<Precursor> precursors, RefinementParams refinement_params, ProgressReporter progress_reporter)
        {
            var raw_file_paths = refinement_params.RawFiles.Files;

            var tdia_precursors = new List<Precursor>();
            if (refinement_params.AreAllFilesTDIA == false)
            {
                return tdia_precursors;
            }

            var precs_by_path = OrganizePrecursorsByFile(precursors, raw_file_paths);

            // The progress text counts files, while the progress bar counts precursors across all
            // files against the total passed in.
            double path_counter = 0;
            double path_count = precs_by_path.Count;

            double prec_count = precursors.Count;
            double prec_counter = 0;

            foreach (var kv in precs_by_path)
            {
                var path = kv.Key;
                var precs = kv.Value;

                progress_reporter.SetProgressTextMessage($"Calculating TDIA Metadata: Raw File {++path_counter} / {path_count}");

                // A file is processed only when none of its precursors already has TDIA data;
                // otherwise the whole file is skipped, and its precursors are left out of the
                // returned list.
                if (precs.All(x => x.TDIAPrecursor == null))
                {
                    var serialized_tdia_name = TargetedDIA.GetSerializedTDIAName(path);
                    TDIAFile tdia_file = null;
                    if (System.IO.File.Exists(TargetedDIA.GetSerializedTDIAName(serialized_tdia_name)))
                    {
                        tdia_file = new TDIAFile(serialized_tdia_name);
                    }

                    var dia_info = GetDIAInfo(path);

                    var precursors_with_extracts = GetPrecExtractInfo(path, dia_info, precs, refinement_params);

                    var rf = Utilities.OpenRawFile(path);

                    List<TDIAPrecursor> tdia_precs = new List<TDIAPrecursor>();
                    foreach (var precextract in precursors_with_extracts)
                    {
                        if (progress_reporter.IsCanceled)
                        {
                            break;
                        }

                        // The percentage is taken before the counter is incremented, so the first
                        // precursor reports 0; with 200 precursors, the 50th reports 24.
                        double progress_perc = (prec_counter / prec_count) * 100;
                        progress_reporter.SetProgressAmount((int)progress_perc);
                        ++prec_counter;

                        var prec = precextract.Item1;
                        var extract = precextract.Item2;

                        var prec_name = TargetedDIA.GetTDIAPrecursorName(prec);

                        TDIAPrecursor tdia_prec = null;
                        // A cached entry is used only when its name key exists and its transition
                        // m/z values match; otherwise the entry is recomputed from the raw file.
                        if (tdia_file != null &&
                            tdia_file.NameToPrecursor.ContainsKey(prec_name) &&
                            TDIAHasPrecTransitions(prec, tdia_file.NameToPrecursor[prec_name]))
                        {
                            tdia_prec = tdia_file.NameToPrecursor[prec_name];
                        }


                        if (tdia_prec == null)
                        {
                            tdia_prec = CreateTDIAPrecursor(rf, prec, extract, dia_info, refinement_params.LCPeakWidthSec.Value);
                        }

                        // This can happen when there are no transitions set for this precursor - like in signal lock masses
                        if (tdia_prec != null)
                        {
                            prec.TDIAPrecursor = tdia_prec;
                            tdia_precs.Add(tdia_prec);
                            tdia_precursors.Add(prec);
                        }
                    }

                    // The cache is rewritten from the precursors handled in this pass, reused
                    // entries included; after a cancel, it holds only those processed before the
                    // break.
                    tdia_file = new TDIAFile(tdia_precs);
                    tdia_file.SerializeToBinary(serialized_tdia_name);
                }

                if (progress_reporter.IsCanceled)
                {
                    break;
                }
            }

            progress_reporter.SetProgressAmount(100);

            return tdia_precursors;
        }

        /// <summary>
        /// True when no precursor has TDIA data yet, including for an empty list; a single
        /// precursor with data makes it false.
        /// </summary>
        public static bool ShouldComputeInfo(List<Precursor> precursors)
        {
            bool ret = precursors.All(x => x.TDIAPrecursor == null);
            return ret;
        }

        /// <summary>
        /// Maps step numbers to matrix columns so the window grows outward on alternate sides: 0→3,
        /// 1→4, 2→2, 3→5, 4→1, 5→6, 6→0. Odd steps have a non-integer half whose ceiling lands
        /// above the centre; even steps land below it.
        /// </summary>
        public static int IndexToWindowPosition(int index)
        {
            if (index == 0)
            {
                return CENTER_BIN_IDX;
            }
            double index_float = ((double)index) / 2;
            double ceil = Math.Ceiling(index_float);
            if (index_float == ceil)
            {
                return CENTER_BIN_IDX - (int)ceil;
            }
            else
            {
                return CENTER_BIN_IDX + (int)ceil;
            }
        }

        /// <summary>
        /// Snaps a positive width to the grid. Widths under OPT_DIA_SLOPE become OPT_DIA_SLOPE
        /// divided by the nearest integer; larger widths become the nearest integer multiple of it.
        /// Example: 4 gives 4 × 1.00045475 ≈ 4.0018, and 0.5 gives 1.00045475 / 2 ≈ 0.5002.
        /// </summary>
        public static double ValidateMZBinSize(double mzBinSize)
        {
            if (mzBinSize <= 0)
            {
                throw new System.Exception("MZBinSize must be > 0");
            }

            if (mzBinSize < TargetedDIA.OPT_DIA_SLOPE)
            {
                var denom = Utilities.RoundToClosestInteger(TargetedDIA.OPT_DIA_SLOPE / mzBinSize);
                return TargetedDIA.OPT_DIA_SLOPE / denom;
            }
            else
            {
                return Utilities.RoundToClosestInteger(mzBinSize / TargetedDIA.OPT_DIA_SLOPE) * TargetedDIA.OPT_DIA_SLOPE;
                
            }
        }

        /// <summary>
        /// Rounds m/z up to the next multiple of OPT_DIA_SLOPE and adds OPT_DIA_INT: for 500, the
        /// ceiling of 499.77 is 500, so the result is 500 × 1.00045475 + 0.40 = 500.627375.
        /// </summary>
        public static double ConvertToOptimizedMZ(double mz)
        {
            return Math.Ceiling(mz / TargetedDIA.OPT_DIA_SLOPE) * TargetedDIA.OPT_DIA_SLOPE + TargetedDIA.OPT_DIA_INT;
        }

        #region isolation_edges

        /// <summary>
        /// Sets each TDIA precursor's IsolationWidthExtent. Steps 1 to 6 visit columns 4, 2, 5, 1,
        /// 6 and 0. At each column, a transition that passes IsGoodTransition supports it when its
        /// area there, divided by its own-window area, is below MinSignalToBackground, or, for
        /// columns above the centre only, when its correlation exceeds MinTimeCorrelation. Enough
        /// supporting transitions widen max or min to that column. Precursors without TDIA data
        /// keep their extent.
        /// </summary>
        public static void SetPrecursorIsolationExtents(List<Precursor> precursors, RefinementParams refinement_params)
        {
            foreach (var prec in precursors)
            {
                if (prec.TDIAPrecursor != null)
                {
                    var tdia_prec = prec.TDIAPrecursor;

                    int min = TargetedDIA.CENTER_BIN_IDX;
                    int max = TargetedDIA.CENTER_BIN_IDX;
                    bool foundnegative = false;
                    bool foundpositive = false;


                    for (int step = 1; step < TargetedDIA.NUM_NEIGHBOR_STEPS; ++step)
                    {
                        int idx1 = IndexToWindowPosition(step);
                        HashSet<int> goods = new HashSet<int>();
                        foreach (var transmetric in prec.TransitionMetrics)
                        {
                            var trans = transmetric.Transition;
                            // Row of this transition in the TDIA matrices; a product m/z absent
                            // from the TDIA data stops the whole pass with an exception.
                            var idx = tdia_prec.TransMZToIndex(trans.ProductMz);

                            if (idx < 0)
                            {
                                throw new ApplicationException($"TDIAPrecursor for {prec.CompoundName} did not have Transition for ProductMz {trans.ProductMz}");
                            }

                            if (refinement_params.IsGoodTransition(transmetric))
                            {
                                // The own-window area is floored at 1, so a zero or tiny centre
                                // area cannot make the ratio divide by zero or explode.
                                float peak_value = Math.Max(1f, tdia_prec.Areas[idx, TargetedDIA.CENTER_BIN_IDX]);

                                if (tdia_prec.Areas[idx, idx1] / peak_value < refinement_params.MinSignalToBackground.Value)
                                {
                                    goods.Add(idx);
                                    continue;
                                }

                                var correlation = tdia_prec.Correlations[idx, idx1];

                                if ((idx1 > TargetedDIA.CENTER_BIN_IDX) && (correlation > refinement_params.MinTimeCorrelation.Value))
                                {
                                    goods.Add(idx);
                                }
                            }
                        }
                        // if we have enough good correlations, the isolation window expands!
                        if (goods.Count >= refinement_params.MinGoodTransitions.Value)
                            {
                                // min and max only move outward; starting from 3 and 3, a passing
                                // column 5 sets max to 5, and a later passing column 1 sets min to
                                // 1.
                                if (idx1 > CENTER_BIN_IDX)
                                {
                                    max = Math.Max(max, idx1);
                                }
                                else
                                {
                                    min = Math.Min(min, idx1);
                                }
                            }
                            else
                            {
                                // Not enough good correlations, expanding window stops abruptly
                                if (foundnegative && foundpositive)
                                {
                                    // A failing step does not stop later, farther steps on the
                                    // same side from widening. The loop breaks only when a step
                                    // fails after at least one step above and one below the centre
                                    // have already failed. Failures above the centre set
                                    // foundnegative, and failures below set foundpositive.
                                    break;
                                }
                                if (idx1 > CENTER_BIN_IDX)
                                {
                                    foundnegative = true;
                                }
                                else
                                {
                                    foundpositive = true;
                                }
                            }
                        }
                    

                    // Converts the column bounds to m/z offsets around 0 using the snapped width
                    // w: the centre window spans ±w/2, and each column beyond it adds w. Example:
                    // width 4 snaps to about 4.0018, so min 2 and max 5 give left ≈ -2.0009 -
                    // 4.0018 = -6.0027 and right ≈ 2.0009 + 8.0036 = 10.0045.
                    var bindiv2 = ValidateMZBinSize(tdia_prec.IsolationWidth);
                    var left = 0 - bindiv2 / 2;
                    var right = bindiv2 / 2;

                    min -= TargetedDIA.CENTER_BIN_IDX;
                    max -= TargetedDIA.CENTER_BIN_IDX;
                    left += min * bindiv2;
                    right += max * bindiv2;

                    prec.IsolationWidthExtent = new Extent(left, right);
                }
            }
        }

        #endregion
        #region create_precursors

        /// <summary>
        /// Start of the MZIdx grid for CreateAcquisitions2: the lowest precursor m/z minus one bin
        /// width, moved onto the grid by ConvertToOptimizedMZ.
        /// </summary>
        public static double GetPrecursorRange(List<Precursor> precursors, double mz_bin_size)
        {
            var min_mz = precursors.Min(x => x.Mz);
            var max_mz = precursors.Max(x => x.Mz);

            return TargetedDIA.ConvertToOptimizedMZ(min_mz - mz_bin_size);
        }

        /// <summary>
        /// Returns the isolation width of the first precursor with TDIA data, snapped by
        /// ValidateMZBinSize; other precursors' widths are not compared. Throws when no precursor
        /// has TDIA data, including for an empty list.
        /// </summary>
        public static double GetIsolationWidth(List<Precursor> precursors)
        {
            foreach ( var prec in precursors)
            {
                if (prec.TDIAPrecursor != null)
                {
                    return ValidateMZBinSize(prec.TDIAPrecursor.IsolationWidth);
                }
            }

            throw new ApplicationException($"There are {precursors.Count} precursors, and 0 with any targeted DIA information");
        }

        /// <summary>
        /// Greedy grouping by UniqueName. Each precursor not yet placed starts an acquisition, and
        /// AcquisitionAppender, built with half the acquisition window, adds more precursors and
        /// records them in added_precursors so they cannot start another one.
        /// </summary>
        public static List<Acquisition> CreateAcquisitions(List<Precursor> precursors, RefinementParams refinement_params)
        {
            List<Acquisition> acqs = new List<Acquisition>();

            AcquisitionAppender appender = new AcquisitionAppender(precursors, refinement_params.AcquisitionWindowMin.Value / 2);

            HashSet<string> added_precursors = new HashSet<string>();

            foreach (var precursor in precursors)
            {
                if (added_precursors.Contains(precursor.UniqueName))
                {
                    continue;
                }

                Acquisition acq = new Acquisition(precursor, refinement_params);
                added_precursors.Add(precursor.UniqueName);
                appender.AddPrecursorsToAcquisition(acq, ref added_precursors);

                acqs.Add(acq);
            }

            return acqs;
        }

        /// <summary>
        /// Greedy grouping in retention-time order. The earliest unplaced precursor seeds an
        /// acquisition, and later unplaced precursors join it when their m/z bin lies within the
        /// bins of its isolation edges and their ±half-window time range overlaps the acquisition
        /// window. Each precursor ends up in exactly one acquisition.
        /// </summary>
        public static List<Acquisition> CreateAcquisitions2(List<Precursor> precursors, RefinementParams refinement_params)
        {
            double half_acq_window = refinement_params.AcquisitionWindowMin.Value / 2;

            // Make sure the precursors are sorted by time
            precursors = precursors.OrderBy(x => x.MedianRTMin).ToList();
            // Sorting builds a new list, so the caller's order is unchanged; the time order is
            // what lets the inner scan stop early.
            var isolation_width = GetIsolationWidth(precursors);
            MZIdx mz_idx = new MZIdx(GetPrecursorRange(precursors, isolation_width), isolation_width);

            // Indices of precursors not yet placed, kept in time order, so index 0 is always the
            // earliest remaining.
            List<int> added_precursor_indices = new List<int>();
            for (int i = 0; i < precursors.Count; i++)
            {
                added_precursor_indices.Add(i);
            }

            List<Acquisition> acquisitions = new List<Acquisition>();
            while (added_precursor_indices.Count > 0)
            {
                int precursor_index = added_precursor_indices[0];
                added_precursor_indices.RemoveAt(0);

                Acquisition acquisition = new Acquisition(precursors[precursor_index], refinement_params);
                acquisitions.Add(acquisition);

                var acq_window_extent = acquisition.AcquisitionWindowExtent;

                var isolation_extent = acquisition.IsolationEdgeExtent;

                // The isolation edges are turned into bin numbers, so membership is tested on
                // whole bins rather than raw m/z.
                var mz_idx1 = mz_idx.BinIdx(isolation_extent.Min);
                var mz_idx2 = mz_idx.BinIdx(isolation_extent.Max);

                var isolation_mz_range = new ExtentInt(mz_idx1, mz_idx2);

                int i = 0;
                while (i < added_precursor_indices.Count)
                {
                    var uniqueprecindex = added_precursor_indices[i];
                    var uniqueprec = precursors[uniqueprecindex];
                    var rt = uniqueprec.MedianRTMin;

                    Extent exrt1 = new Extent(rt - half_acq_window, rt + half_acq_window);

                    // Candidates are in time order, so once one's window starts after the
                    // acquisition window ends, every later one does too.
                    if (exrt1.Min > acq_window_extent.Max)
                    {
                        break;
                    }

                    var mz_bin = mz_idx.BinIdx(precursors[uniqueprecindex].Mz);

                    if (isolation_mz_range.InRange(mz_bin) &&
                        exrt1.HasOverlap(acq_window_extent))
                    {
                        acquisition.AddPrecursor(precursors[uniqueprecindex]);
                        // Removing the entry shifts the next candidate into position i, so i is
                        // not advanced. The acquisition window is reread because the added
                        // precursor may widen it and admit later candidates.
                        added_precursor_indices.RemoveAt(i);
                        acq_window_extent = acquisition.AcquisitionWindowExtent;
                    }
                    else
                    {
                        ++i;
                    }
                }

                // Runs over every acquisition made so far on each pass of the outer loop, so
                // earlier acquisitions are tightened again whenever a new one is created.
                var hw = isolation_width / 2;
                foreach (var acq in acquisitions)
                {
                    acq.TightenIsolationWindow(hw);
                }
            }
            return acquisitions;
            }
        #endregion
    }
}
