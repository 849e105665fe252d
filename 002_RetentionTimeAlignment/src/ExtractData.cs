/*
 * Turns raw mass-spectrometry scans into control data: one intensity matrix per scan definition,
 * resampled onto a regular time grid, plus a binary shift set that lines later files up in time
 * with the first file. The mode entry points choose scan definitions through FindScanFilters and
 * pass them to ExtractControlData. ExtractControlData walks every spectrum, centroids it,
 * regularizes it onto a fixed mass step, optionally Haar-compresses it, and collects it per
 * definition in TemporaryControlData. It then picks a sampling period, either the given
 * DeltaTimeSec or one estimated from base peak traces, and ResampleSpectraToRegularGrid
 * interpolates every matrix in place. CreateShiftSetFile reads the control files already stored
 * for each raw file and turns simulation results into time shifts on the reference time axis.
 */
using Accord.Math;
using Accord.Math.Transforms;
using Accord.Statistics;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using Vector = Accord.Math.Vector;
using Brimerel.QUASANIX.Common.SignalProcessing;
using BrimerelFisher.CommonCore.Data.Business;

namespace RetentionTimeAlignment
{
    public static class ExtractData
    {
        /// <summary>
        /// Holds the data of one scan definition while the scans are read. Times, intensity rows
        /// and base peak intensities are appended in scan order, so the same index refers to the
        /// same scan in each list.
        /// </summary>
        public class TemporaryControlData
        {
            public float[] Masses { get; set; }
            public List<float> TimesSec { get; set; }
            public List<float[]> Intensities { get; set; }
            public List<float> BasePeakIntensities { get; set; }

            public void SetMasses(float[] masses)
            {
                Masses = masses;
            }

            public TemporaryControlData()
            {
                // An empty mass array means "not set yet"; ExtractControlData fills Masses from
                // the first matching scan only.
                Masses = new float[0];
                TimesSec = new List<float>();
                Intensities = new List<float[]>();
                BasePeakIntensities = new List<float>();
            }
        }

        /// <summary>
        /// Share of the points taken on each side of the middle index when measuring time steps.
        /// With 100 points, ceil(25) = 25 points each side, so indices 25 to 75 are used.
        /// </summary>
        const float MIDDLE_INCLUDE_FRACTION = 0.25f;

        /// <summary>
        /// The highest BASELINE_SIZE frequency bins form the noise baseline. The estimate is
        /// skipped when they would be more than BASELINE_MIN_FRAC of all bins.
        /// </summary>
        const int BASELINE_SIZE = 20;
        const float BASELINE_MIN_FRAC = 0.50f;
        /// <summary>
        /// A bin counts as signal when it exceeds baseline median plus this many standard
        /// deviations. The low-frequency edge is where magnitude falls to the maximum divided by
        /// BELOW_MAX_DIVISOR.
        /// </summary>
        const float ABOVE_BASELINE_MULTIPLIER = 6.0f;
        const float BELOW_MAX_DIVISOR = 100.0f;

        /// <summary>
        /// The highest significant frequency is multiplied by this before inversion, so the period
        /// is 1 / (2.5 f).
        /// </summary>
        const float NYQUIST_MULTIPLIER = 2.5f;

        /// <summary>
        /// FWHM is the half-height fraction. At most TARGET_NUM_LC_PEAKS of the tallest peaks per
        /// row are measured. The local maximum is searched within NOMINAL_PEAK_SIZE_SAMPLES on each
        /// side. The median width times the constant, divided by NOMINAL_POINTS_ACROSS_LC_PEAK,
        /// gives the period.
        /// </summary>
        const float FWHM = 0.5f;
        const int TARGET_NUM_LC_PEAKS = 50;
        const int NOMINAL_PEAK_SIZE_SAMPLES = 5;
        const float SQRT_ONE_OVER_TWO_LN_HALF = 0.8493218f;
        const int NOMINAL_POINTS_ACROSS_LC_PEAK = 8;

        /// <summary>
        /// Extracts only the first MS1 filter that FindScanFilters reports for the file.
        /// </summary>
        public static ControlDataAndParams ExtractControlMS1Data
        (
            string raw_file_name,
            ControlParams control_params,
            ScanDefConversionParams conversion_params = null,
            IProgressReporter progress_reporter = null
        )
        {
            return ExtractControlData(raw_file_name, FindScanFilters.FindFirstMS1Filter(raw_file_name, control_params), control_params, conversion_params, progress_reporter);
        }

        public static ControlDataAndParams ExtractControlDIAData
        (
            string raw_file_name,
            ControlParams control_params,
            ScanDefConversionParams conversion_params = null,
            IProgressReporter progress_reporter = null
        )
        {
            return ExtractControlData(raw_file_name, FindScanFilters.FindDIAFilters(raw_file_name, control_params), control_params, conversion_params, progress_reporter);
        }

        public static ControlDataAndParams ExtractControlAllData
        (
            string raw_file_name,
            ControlParams control_params,
            ScanDefConversionParams conversion_params = null,
            IProgressReporter progress_reporter = null
        )
        {
            return ExtractControlData(raw_file_name, FindScanFilters.FindAllFilters(raw_file_name, control_params), control_params, conversion_params, progress_reporter);
        }

        /// <summary>
        /// Each selected definition must equal one of the DIA filters found in the file, otherwise
        /// an ArgumentException names the first one missing. An empty or null selection is rejected
        /// before the file is searched.
        /// </summary>
        public static ControlDataAndParams ExtractControlSelectedData
        (
            string raw_file_name,
            ControlParams control_params,
            ScanDefConversionParams conversion_params = null,
            IProgressReporter progress_reporter = null
        )
        {
            if (control_params.SelectedScanDefinitions == null || control_params.SelectedScanDefinitions.Count == 0)
            {
                throw new ArgumentException("No selected scan filters were specified");
            }

            var found_scan_definitions = FindScanFilters.FindDIAFilters(raw_file_name, control_params);
            foreach (var def in control_params.SelectedScanDefinitions)
            {
                if (!found_scan_definitions.Contains(def))
                {
                    throw new ArgumentException(String.Format("Desired filter {0} was not found in the actual data", def));
                }
            }

            return ExtractControlData(raw_file_name, control_params.SelectedScanDefinitions, control_params, conversion_params, progress_reporter);
        }

        /// <summary>
        /// Dispatches on ExtractionType. A mode without a branch here throws instead of returning
        /// empty data.
        /// </summary>
        public static ControlDataAndParams ExtractControlDataForMode
        (
            string raw_file_name,
            ControlParams control_params,
            ScanDefConversionParams conversion_params = null,
            IProgressReporter progress_reporter = null
        )
        {
            if (control_params.ExtractionType == ExtractionType.MS1Only)
            {
                return ExtractControlMS1Data(raw_file_name, control_params, conversion_params, progress_reporter);
            }
            else if (control_params.ExtractionType == ExtractionType.DIA)
            {
                return ExtractControlDIAData(raw_file_name, control_params, conversion_params, progress_reporter);
            }
            else if (control_params.ExtractionType == ExtractionType.SelectedScans)
            {
                return ExtractControlSelectedData(raw_file_name, control_params, conversion_params, progress_reporter);
            }
            else if (control_params.ExtractionType == ExtractionType.AllScans)
            {
                return ExtractControlAllData(raw_file_name, control_params, conversion_params, progress_reporter);
            }
            throw new ArgumentException(String.Format("No extraction function has been defined for mode {0}", control_params.ExtractionType));
        }

        /// <summary>
        /// Collects the definitions of rhs that compare equal, by ==, to some definition in lhs. It
        /// searches lhs linearly for each rhs entry, and the returned instances come from rhs.
        /// </summary>
        public static HashSet<AlignmentScanDefinition> GetOverlappingScanDefs(ControlDataAndParams lhs, ControlDataAndParams rhs)
        {
            var overlapping_scan_defs = new HashSet<AlignmentScanDefinition>();

            foreach (var i in rhs.Data)
            {
                if (lhs.Data.Any(x => x.ScanDef == i.ScanDef))
                {
                    overlapping_scan_defs.Add(i.ScanDef);
                }
            }
            
            return overlapping_scan_defs;
        }

        /// <summary>
        /// Returns the lowest low edge and highest high edge of the file's DIA isolation windows.
        /// For PrecursorMz 500 and width 20 the window is 490 to 510. With no definitions the
        /// result stays (float.MaxValue, float.MinValue).
        /// </summary>
        public static Tuple<float, float> GetPrecursorExtentForFile(string raw_file_name, ControlParams control_params, HashSet<AlignmentScanDefinition> overlapping_scan_defs)
        {
            // A copy is changed so the caller's params keep their own MinimumIsolationWidth; the
            // search runs with the width set to -1.
            ControlParams other_control_params = new ControlParams(control_params);
            other_control_params.MinimumIsolationWidth = -1f;
            var found_scan_definitions = FindScanFilters.FindDIAFilters(raw_file_name, other_control_params); 

            // When a positive minimum width is set and the file has definitions beyond the
            // overlapping ones, the overlapping ones are removed. The extent then covers only the
            // non-overlapping windows.
            if (control_params.MinimumIsolationWidth > 0 && overlapping_scan_defs.Count < found_scan_definitions.Count)
            {
                found_scan_definitions.ExceptWith(overlapping_scan_defs);
            }

            float min_precursor = float.MaxValue;
            foreach (var def in found_scan_definitions)
            {
                var low_edge = def.PrecursorMz - def.IsolationWidth / 2;
                if (low_edge < min_precursor)
                {
                    min_precursor = low_edge;
                }
            }

            float max_precursor = float.MinValue;
            foreach (var def in found_scan_definitions)
            {
                var high_edge = def.PrecursorMz + def.IsolationWidth / 2;
                if (high_edge > max_precursor)
                {
                    max_precursor = high_edge;
                }
            }

            return new Tuple<float, float>(min_precursor, max_precursor);
        }

        /// <summary>
        /// Starts true and becomes false if any file has neither DIA nor MS1 definitions. It also
        /// becomes false if a definition of the previous file is missing from the current one. The
        /// check only runs from previous to current, so a file may add definitions. An empty file
        /// list returns true.
        /// </summary>
        public static bool HasRepeatedScans(List<string> raw_files, ControlParams control_params)
        {
            bool has_repeated = true;

            var prev_dia_file_defs = new HashSet<AlignmentScanDefinition>();
            var prev_ms1_file_defs = new HashSet<AlignmentScanDefinition>();
            int index = 0;
            foreach (var raw_file in raw_files)
            {
                var dia_file_defs = FindScanFilters.FindDIAFilters(raw_file, control_params);
                var ms1_file_defs = FindScanFilters.FindFirstMS1Filter(raw_file, control_params);
                if (dia_file_defs.Count == 0 && ms1_file_defs.Count == 0)
                {
                    has_repeated = false;
                    break;
                }

                if (index > 0)
                {
                    foreach (var def in prev_dia_file_defs)
                    {
                        if (!dia_file_defs.Contains(def))
                        {
                            has_repeated = false;
                            // This break leaves only the inner loop; the outer loop keeps going,
                            // but has_repeated cannot become true again.
                            break;
                        }
                    }
                    foreach (var def in prev_ms1_file_defs)
                    {
                        if (!ms1_file_defs.Contains(def))
                        {
                            has_repeated = false;
                            break;
                        }
                    }
                }

                prev_dia_file_defs = dia_file_defs;
                prev_ms1_file_defs = ms1_file_defs;
                ++index;
            }

            return has_repeated;
        }

        /// <summary>
        /// Names the shift set after the first raw file, which also serves as the time reference.
        /// Each raw file must already have a control file at ConvertFileToControlFile, or an
        /// ApplicationException is thrown. If no file overlaps the reference, an empty shift set is
        /// still written.
        /// </summary>
        public static string CreateShiftSetFile(ControlParams control_params, List<string> raw_file_names, IProgressReporter progress_reporter = null, bool skip_if_file_exists = true)
        {
            string raw_file_name = raw_file_names.First();
            string shift_set_file_name = FileNameConversions.ConvertFileToShiftFile(raw_file_name);
            if (skip_if_file_exists && File.Exists(shift_set_file_name))
            {
                return shift_set_file_name;
            }

            List<IntrafractionDatum> intrafraction_data = new List<IntrafractionDatum>();
            ControlDataAndParams reference_control_data_and_params = new ControlDataAndParams();

            Utilities.ReportProgressAmount(progress_reporter, 0);

            var index = 0;
            foreach (string file_name in raw_file_names)
            {
                Utilities.ReportProgressMessage(progress_reporter, $"Calculating Alignment of Map: {index + 1} / {raw_file_names.Count}", false);
                // Percent complete before this file, e.g. file 3 of 4 reports 50.
                Utilities.ReportProgressAmount(progress_reporter, (int)((double)index / raw_file_names.Count * 100));

                string other_file_name = FileNameConversions.ConvertFileToControlFile(file_name);
                if (!File.Exists(other_file_name))
                {
                    throw new ApplicationException(String.Format("Expected file {0} does not exist", other_file_name));
                }

                ControlDataAndParams other_control_data_and_params = new ControlDataAndParams();
                other_control_data_and_params.Deserialize(other_file_name);

                // Overwrites the caller's DeltaTimeSec with each loaded file's value, so the last
                // file's value remains after return. Simulation params copied below inherit the
                // current file's value.
                control_params.DeltaTimeSec = other_control_data_and_params.Params.DeltaTimeSec;

                // The first file becomes the reference and adds no datum until a later file
                // overlaps it.
                if (index == 0)
                {
                    reference_control_data_and_params = other_control_data_and_params;
                }
                else
                {
                    var overlapping_scan_defs = GetOverlappingScanDefs(reference_control_data_and_params, other_control_data_and_params);
                    if (overlapping_scan_defs.Count > 0)
                    {
                        // Simulation results are cached by file name. The simulation runs only
                        // when the file is absent and is restricted to the overlapping definitions
                        // through SelectedScans.
                        var simulation_results_file = new OutputNames(raw_file_name, file_name, "").SimulationResultFile;
                        if (!File.Exists(simulation_results_file))
                        {
                            var simulation_file_control_params = new ControlParams(control_params);
                            simulation_file_control_params.ExtractionType = ExtractionType.SelectedScans;
                            simulation_file_control_params.SelectedScanDefinitions = overlapping_scan_defs;
                            Simulation.RunSimulation(raw_file_name, file_name, simulation_file_control_params, new RealTimeParams(), false);
                        }

                        MetricUtilities.LoadTimeShiftFromSimulationResults(simulation_results_file, out float[] sim_time_sec, out float[] sim_time_diff_sec);

                        // The shift is sampled at every time of the reference's first control data
                        // entry. For each reference time, the simulated time difference is
                        // interpolated at that point, giving one shift per reference sample.
                        var ref_times_sec = reference_control_data_and_params.Data.First().TimeAxisSec;
                        float[] time_diffs_full_range = new float[ref_times_sec.Length];
                        int count = 0;
                        foreach (var ref_time in ref_times_sec)
                        {
                            Interpolate1D control_time_diff = new Interpolate1D(sim_time_sec, ref_time);
                            time_diffs_full_range[count++] = control_time_diff.ProcessPoint(sim_time_diff_sec);
                        }

                        // On the first overlapping file the reference is added with a zero shift,
                        // so it sits at the front of the list exactly once. Its extent uses the
                        // overlapping definitions of that first pair.
                        if (intrafraction_data.Count == 0)
                        {
                            var extents_from_raw_file = GetPrecursorExtentForFile(raw_file_name, reference_control_data_and_params.Params, overlapping_scan_defs);
                            intrafraction_data.Add(new IntrafractionDatum(extents_from_raw_file.Item1, extents_from_raw_file.Item2, ref_times_sec, Vector.Create(ref_times_sec.Length, 0.0f)));
                        }

                        var extents_from_file = GetPrecursorExtentForFile(file_name, other_control_data_and_params.Params, overlapping_scan_defs);
                        intrafraction_data.Add(new IntrafractionDatum(extents_from_file.Item1, extents_from_file.Item2, ref_times_sec, time_diffs_full_range));
                    }
                }

                ++index;
            }

            Utilities.ReportProgressAmount(progress_reporter, 100);

            IntrafractionShiftSet intrafraction_shift_set = new IntrafractionShiftSet(intrafraction_data);
            intrafraction_shift_set.SerializeToBinary(shift_set_file_name);

            return shift_set_file_name;
        }

        /// <summary>
        /// Fails on an empty definition set. Scans whose definition is not in the set are skipped.
        /// The matrices come back already resampled to the chosen period.
        /// </summary>
        public static ControlDataAndParams ExtractControlData
        (
            string raw_file_name,
            HashSet<AlignmentScanDefinition> control_scan_defs, 
            ControlParams control_params,
            ScanDefConversionParams conversion_params = null,
            IProgressReporter progress_reporter = null
        )
        {
            if (control_scan_defs.Count == 0)
            {
                throw new ArgumentException("No control scan filters were specified");
            }

            var scandef_to_tempdata = new Dictionary<AlignmentScanDefinition, TemporaryControlData>();
            foreach (var def in control_scan_defs)
            {
                scandef_to_tempdata.Add(def, new TemporaryControlData());
            }

            var raw_data = Utilities.OpenRawFile(raw_file_name);
            var raw_run_header = raw_data.RunHeader;
            var progress_to_console = new ProgressToConsole(raw_run_header.LastSpectrum, "Raw Extraction", 0.05);

            Utilities.ReportProgressMessage(progress_reporter, "Extract Raw Data", true);
            Utilities.ReportProgressAmount(progress_reporter, 0);
            // Scan numbers run from FirstSpectrum to LastSpectrum inclusive.
            for (int index = raw_run_header.FirstSpectrum; index <= raw_run_header.LastSpectrum; ++index)
            {
                if (progress_to_console.ReportProgressPeriodically())
                {
                    Utilities.ReportProgressAmount(progress_reporter, (int)((double)index / raw_run_header.LastSpectrum * 100));
                }

                var scan_filter = raw_data.GetFilterForScanNumber(index);
                // Membership depends on AlignmentScanDefinition equality, so the definition built
                // here must match the requested ones field for field under control_params.
                var scan_def = new AlignmentScanDefinition(scan_filter, control_params);
                if (control_scan_defs.Contains(scan_def))
                {
                    Centroider.CentroidSpectrum spectrum = Centroider.GetCentroidedSpectrum(raw_data, index);

                    // Both mass limits are put onto the ExtractStepSizeDa grid before
                    // regularizing. The mass axis of the first scan is still the only one stored
                    // for the definition.
                    var first_mass = Utilities.GetStandardizedMassExtent(spectrum.FirstMass, control_params.ExtractStepSizeDa);
                    var last_mass = Utilities.GetStandardizedMassExtent(spectrum.LastMass, control_params.ExtractStepSizeDa);
                    var regularized_spectrum = Regularize.RegularizeCentroids(spectrum.Masses, spectrum.Intensities, first_mass, last_mass, control_params.ExtractStepSizeDa);
                    if (conversion_params != null)
                    {
                        regularized_spectrum = ControlDataConversion.ConvertMassRange(conversion_params, control_params, regularized_spectrum);
                    }
                    // Scan time is converted from minutes to seconds, e.g. 12.5 min becomes 750 s.
                    scandef_to_tempdata[scan_def].TimesSec.Add(spectrum.ScanTimeMin * 60);
                    // Base peak intensities are not part of the output;
                    // DetermineBestSamplingPeriod uses them to estimate the period.
                    scandef_to_tempdata[scan_def].BasePeakIntensities.Add((float)raw_data.GetScanStatsForScanNumber(index).BasePeakIntensity);

                    if (control_params.HaarLevel > 0)
                    {
                        // With HaarLevel above zero the compressed coefficients replace the
                        // intensities, so each row has the compressed length and not the mass
                        // count.
                        float[] compress_intensities = new HaarTransform(regularized_spectrum.Size, control_params.HaarLevel, control_params.HaarType).Compress(regularized_spectrum.Intensities);
                        if (scandef_to_tempdata[scan_def].Masses.Length == 0)
                        {
                            scandef_to_tempdata[scan_def].SetMasses(Matrix.ToSingle(Vector.Range(compress_intensities.Length))); // Masses are used for indexing
                        }
                        scandef_to_tempdata[scan_def].Intensities.Add(compress_intensities);
                    }
                    else
                    {
                        if (scandef_to_tempdata[scan_def].Masses.Length == 0)
                        {
                            scandef_to_tempdata[scan_def].SetMasses(regularized_spectrum.Masses);
                        }
                        scandef_to_tempdata[scan_def].Intensities.Add(regularized_spectrum.Intensities);
                    }
                }
            }
            Utilities.ReportProgressAmount(progress_reporter, 100);

            List<ControlData> control_data = new List<ControlData>();
            foreach (KeyValuePair<AlignmentScanDefinition, TemporaryControlData> scan_def_and_data in scandef_to_tempdata)
            {
                var temp_data = scan_def_and_data.Value;
                control_data.Add(new ControlData(temp_data.Masses, temp_data.TimesSec.ToArray(), temp_data.Intensities, scan_def_and_data.Key));
            }
            progress_to_console.FinalMessage();

            var control_data_and_params = new ControlDataAndParams(control_params, control_data);
            control_data_and_params.ControlFileName = FileNameConversions.ConvertFileToControlFile(raw_file_name);
            if (conversion_params != null)
            {
                control_data_and_params = ControlDataConversion.ConvertScanDefinitions(control_data_and_params, conversion_params);
            }

            // A positive DeltaTimeSec is used as given. Otherwise the period is estimated while
            // TimeAxisSec still holds the raw scan times, before resampling.
            float time_step_sec = control_params.DeltaTimeSec > 0 ? control_params.DeltaTimeSec : DetermineBestSamplingPeriod(control_data_and_params, scandef_to_tempdata);
            Console.WriteLine($"Using Period {time_step_sec:E2} s");
            control_data_and_params.Params.DeltaTimeSec = time_step_sec;

            return ResampleSpectraToRegularGrid(control_data_and_params, progress_reporter);
        }

        /// <summary>
        /// Returns the median of consecutive time differences taken around the middle of each data
        /// entry's axis. For 10 points, num_to_include = ceil(2.5) = 3 and middle = 5, so indices 2
        /// to 8 give 7 differences. first_idx is at least 1 so idx - 1 stays valid. With an even
        /// count the upper middle value is returned. If every axis has a single point, the list is
        /// empty and indexing throws.
        /// </summary>
        public static float CalculateMostCommonTimeStep(ControlDataAndParams control_data_and_params)
        {
            List<float> time_steps_sec = new List<float>();
            foreach (var data in control_data_and_params.Data)
            {
                int num_points = data.TimeAxisSec.Length;
                int num_to_include = (int)Math.Ceiling(num_points * MIDDLE_INCLUDE_FRACTION);
                int middle = num_points / 2;
                int first_idx = Math.Max(1, middle - num_to_include);
                int last_idx = Math.Min(num_points - 1, middle + num_to_include);
                for (int idx = first_idx; idx <= last_idx; ++idx)
                {
                    time_steps_sec.Add(data.TimeAxisSec[idx] - data.TimeAxisSec[idx - 1]);
                }
            }
            time_steps_sec.Sort();
            return time_steps_sec[time_steps_sec.Count / 2];
        }

        /// <summary>
        /// Shared grid from 0 with step delta_time_sec, reaching the latest end time among all
        /// entries rounded up to a step multiple. For a last time of 10.3 s and step 0.5,
        /// ceil(20.6) = 21 gives 10.5 s and 21 points, 0 to 10.0 s.
        /// </summary>
        static float[] GetTimeAxis(ControlDataAndParams control_data_and_params, float delta_time_sec)
        {
            float last_time_sec = float.MinValue;
            foreach (var control_data in control_data_and_params.Data)
            {
                last_time_sec = Math.Max(last_time_sec, control_data.TimeAxisSec[control_data.TimeAxisSec.Length - 1]);
            }

            last_time_sec = (float)Math.Ceiling(last_time_sec / delta_time_sec) * delta_time_sec; // The delta t is the middle of the bins
            float[] regular_times_sec = Vector.Create((int)(last_time_sec / delta_time_sec), 0.0f);
            for (int index = 0; index < regular_times_sec.Length; ++index)
            {
                regular_times_sec[index] = index * delta_time_sec;
            }

            return regular_times_sec;
        }

        /// <summary>
        /// Grid for one entry, starting at its own first time rounded down. For times 3.2 to 9.7 s
        /// with step 0.5, the start is 3.0, the end 10.0, and 14 points cover 3.0 to 9.5 s.
        /// </summary>
        private static float[] GetTimeAxisForSingleAcquisition(ControlData control_data, float delta_time_sec)
        {
            float first_time_sec = control_data.TimeAxisSec[0];
            first_time_sec = (float)Math.Floor(first_time_sec / delta_time_sec) * delta_time_sec;
            float last_time_sec = control_data.TimeAxisSec[control_data.TimeAxisSec.Length - 1];

            last_time_sec = (float)Math.Ceiling(last_time_sec / delta_time_sec) * delta_time_sec;
            var num_times_sec = (float)Math.Ceiling((last_time_sec - first_time_sec) / delta_time_sec);

            var others = Vector.Create((int)num_times_sec, 0.0f);

            for (int index = 0; index < others.Length; ++index)
            {
                others[index] = first_time_sec + index * delta_time_sec;
            }

            return others;
        }

        /// <summary>
        /// Replaces each entry's TimeAxisSec and Intensities in place and returns the same object.
        /// Entries whose isolation width is below a positive MinimumIsolationWidth get their own
        /// grid; all others share the grid starting at 0.
        /// </summary>
        public static ControlDataAndParams ResampleSpectraToRegularGrid(ControlDataAndParams control_data_and_params, IProgressReporter progress_reporter = null)
        {
            if (control_data_and_params.Data.Count == 0)
            {
                throw new System.ApplicationException("No control data are available");
            }

            var regular_times_sec = GetTimeAxis(control_data_and_params, control_data_and_params.Params.DeltaTimeSec);

            var progress_to_console = new ProgressToConsole(control_data_and_params.Data.Count, "Time Grid Resampling", 0.05);

            Utilities.ReportProgressMessage(progress_reporter, "Time Grid Resampling", true);
            Utilities.ReportProgressAmount(progress_reporter, 0);
            int num_entries = control_data_and_params.Data.Count;
            int cur_entry = 0;
            foreach (ControlData raw_data in control_data_and_params.Data)
            {
                Utilities.ReportProgressAmount(progress_reporter, (int)((double)(cur_entry++) / num_entries * 100));
                progress_to_console.ReportProgressOnEachIteration();

                var regular_times_sec_for_array = regular_times_sec;
                if (control_data_and_params.Params.MinimumIsolationWidth > 0 && raw_data.ScanDef.IsolationWidth < control_data_and_params.Params.MinimumIsolationWidth)
                {
                    regular_times_sec_for_array = GetTimeAxisForSingleAcquisition(raw_data, control_data_and_params.Params.DeltaTimeSec);
                }

                var num_mz_rows = raw_data.NumMZRows;
                var interpolated_data = Matrix.Create<float>(num_mz_rows, regular_times_sec_for_array.Length, 0.0f);
                // Each parallel task writes only its own column tidx, so no two tasks touch the
                // same matrix cell. One Interpolate1D is built per target time and applied to
                // every mass row.
                System.Threading.Tasks.Parallel.For(0, regular_times_sec_for_array.Length, (tidx) => {
                    Interpolate1D interpolate_1d = new Interpolate1D(raw_data.TimeAxisSec, regular_times_sec_for_array[tidx]);
                    for (int cur_mz_row = 0; cur_mz_row < raw_data.NumMZRows; ++cur_mz_row)
                    {
                        interpolated_data[cur_mz_row, tidx] = interpolate_1d.ProcessPoint(Matrix.GetRow(raw_data.Intensities, cur_mz_row));
                    }
                });
                // The axis must be replaced together with the matrix, because its length sets the
                // column count just built.
                raw_data.TimeAxisSec = regular_times_sec_for_array;
                raw_data.Intensities = interpolated_data;
            }
            Utilities.ReportProgressAmount(progress_reporter, 100);
            progress_to_console.FinalMessage();

            return control_data_and_params;
        }

        /// <summary>
        /// Grid from 0 with ceil(last / delta) points; the multiply and divide by delta cancel. For
        /// a last time of 30.2 s and step 1.0 this gives 31 points, 0 to 30 s.
        /// </summary>
        static float[] GetTimeAxis(float[] raw_time_sec, float delta_time_sec)
        {
            float[] regular_times_sec = Vector.Create((int)((float)Math.Ceiling(raw_time_sec.Last() / delta_time_sec) * delta_time_sec / delta_time_sec), 0.0f);
            for (int index = 0; index < regular_times_sec.Length; ++index)
            {
                regular_times_sec[index] = index * delta_time_sec;
            }

            return regular_times_sec;
        }

        /// <summary>
        /// Each row is transformed by FFT and magnitudes are summed over bins 0 to N/2. The caller
        /// pads columns to a power of two with zeros. Returns -1 when BASELINE_SIZE exceeds half
        /// the bin count, i.e. fewer than 40 bins. It also returns -1 when no frequency above zero
        /// is found.
        /// </summary>
        public static float GetNyquistDerivedSamplingPeriodSec(float[,] interpolated_data, float most_common_time_step_sec)
        {
            int fft_size = Matrix.Columns(interpolated_data);
            int half_range_size = fft_size / 2 + 1;
            if (BASELINE_SIZE > BASELINE_MIN_FRAC * half_range_size)
            {
                return -1;
            }
            var sum_magnitudes = Vector.Create(half_range_size, 0.0f);
            for (int i = 0; i < Matrix.Rows(interpolated_data); ++i)
            {
                var row = Matrix.GetRow(interpolated_data, i);
                System.Numerics.Complex[] complex_array = new System.Numerics.Complex[fft_size];
                for (int j = 0; j < fft_size; ++j)
                {
                    complex_array[j] = new System.Numerics.Complex((double)row[j], 0.0f);
                }

                FourierTransform2.FFT(complex_array, Accord.Math.FourierTransform.Direction.Forward);

                for (int j = 0; j < half_range_size; ++j)
                {
                    sum_magnitudes[j] += (float)complex_array[j].Magnitude;
                }
            }

            // The noise baseline is the last, highest-frequency block of at most BASELINE_SIZE
            // bins.
            var start_baseline = Math.Max(0, half_range_size - BASELINE_SIZE);
            var baseline = Matrix.Get(sum_magnitudes, start_baseline, half_range_size - 1);
            var baseline_median = Utilities.ConvertFloatToDouble(baseline).Median();
            var baseline_stddev = baseline.StandardDeviation();
            var above_baseline_threshold = baseline_median + baseline_stddev * ABOVE_BASELINE_MULTIPLIER;

            // Walks down from the top bin to the first bin reaching the threshold; that bin gives
            // the highest frequency clearly above noise.
            int fmax_index_plus_one = half_range_size - 1;
            while (fmax_index_plus_one > 0 && sum_magnitudes[fmax_index_plus_one] < above_baseline_threshold)
            {
                --fmax_index_plus_one;
            }

            // Bin spacing in Hz is 1 / (dt * N). With dt = 1 s and N = 256, bin 20 is 0.078 Hz,
            // times 2.5 gives 0.195 Hz, so the period is 5.12 s.
            var normalized_frequencies = 1.0f / most_common_time_step_sec / fft_size;
            var freq_from_above_baseline = fmax_index_plus_one * normalized_frequencies;

            // start_baseline is reused here to receive the index of the largest bin. The walk then
            // climbs from that peak until magnitude drops to a hundredth of it.
            var below_baseline_threshold = sum_magnitudes.Max(out start_baseline) / BELOW_MAX_DIVISOR;

            int fmin_index_plus_one = start_baseline;
            while (fmin_index_plus_one < half_range_size - 1 && sum_magnitudes[fmin_index_plus_one] > below_baseline_threshold)
            {
                ++fmin_index_plus_one;
            }

            var freq_from_below_baseline = fmin_index_plus_one * normalized_frequencies;

            // The larger of the two frequency estimates wins, which gives the shorter period.
            var temp_freq = Math.Max(freq_from_above_baseline, freq_from_below_baseline) * NYQUIST_MULTIPLIER;
            if (temp_freq <= 0)
            {
                return -1;
            }

            return 1.0f / temp_freq;
        }

        /// <summary>
        /// Finds the tallest sample within 5 samples of the given index, then walks outward on both
        /// sides while values stay above half that height. It returns the time between the first
        /// samples at or below half, at sample resolution with no interpolation. For
        /// [0,2,6,10,7,3,0] the maximum 10 is at index 3 and half is 5. The walks stop at indices 1
        /// and 5, giving t5 - t1. An all-zero window yields 0.
        /// </summary>
        public static float GetLCPeakFWHM(float[] time_axis_sec, float[] intensities, int nominal_index_for_peak)
        {
            var nominal_lower_index = Math.Max(0, nominal_index_for_peak - NOMINAL_PEAK_SIZE_SAMPLES);
            var nominal_upper_index = Math.Min(intensities.Length - 1, nominal_index_for_peak + NOMINAL_PEAK_SIZE_SAMPLES);
            double local_max_intensity = 0;
            var nominal_local_max_index = nominal_lower_index;
            for (var i = nominal_lower_index; i <= nominal_upper_index; ++i)
            {
                var v = intensities[i];
                if (v > local_max_intensity)
                {
                    local_max_intensity = v;
                    nominal_local_max_index = i;
                }
            }

            var half_intensity = local_max_intensity * FWHM;
            
            var exact_lower_index = nominal_local_max_index;
            while (exact_lower_index > 0 && intensities[exact_lower_index] > half_intensity)
            {
                --exact_lower_index;
            }

            var exact_upper_index = nominal_local_max_index;
            while (exact_upper_index < intensities.Length - 1 && intensities[exact_upper_index] > half_intensity)
            {
                ++exact_upper_index;
            }

            return time_axis_sec[exact_upper_index] - time_axis_sec[exact_lower_index];
        }

        /// <summary>
        /// Each row is treated like a profile spectrum with time in place of mass, so the centroids
        /// mark LC peak apexes. The width of up to 50 of the tallest peaks per row is measured. The
        /// median width is scaled into a period, and -1 is returned when no row yields a peak.
        /// </summary>
        public static float GetLCPeakWidthDerivedSamplingPeriodSec(float[] time_axis_sec, float[,] interpolated_data)
        {
            int num_points = time_axis_sec.Length;
            List<float> peak_width_estimates_sec = new List<float>();
            for (int r = 0; r < Matrix.Rows(interpolated_data); ++r)
            {
                var max_time_sec = time_axis_sec.Last();
                // Only the first num_points values are taken, so the zero padding past the real
                // grid is left out.
                var raw_intensities = Matrix.Get(Matrix.GetRow(interpolated_data, r), 0, num_points);
                Centroider.CentroidSpectrum centroided_data = Centroider.CentroidProfileSpectrum(1.0f, 0.0f, 0.0f, max_time_sec, time_axis_sec, raw_intensities, false, 1.0f);
                // The centroids have already been determined. This a trick to get them all as a local max "peaks" so that we can get their fwhm
                List<Tuple<float, float>> mass_to_intensity = new List<Tuple<float, float>>();
                for (int i = 0; i < centroided_data.Size; ++i)
                {
                    mass_to_intensity.Add(new Tuple<float, float>(centroided_data.Masses[i], centroided_data.Intensities[i]));
                }
                // The sort is ascending by intensity, so the loop below takes the tallest peaks
                // from the end of the list.
                mass_to_intensity.Sort((a, b) => a.Item2.CompareTo(b.Item2));

                for (int i = Math.Max(0, centroided_data.Size - TARGET_NUM_LC_PEAKS); i < centroided_data.Size; ++i)
                {
                    var exact_time_sec = mass_to_intensity[i].Item1;  // This indexes into the time axis
                    // The centroid time is mapped to a sample index on the grid, which
                    // GetLCPeakFWHM uses as its starting point.
                    var nominal_sample_sec = Utilities.BinarySearch(exact_time_sec, time_axis_sec);

                    var fwhm = GetLCPeakFWHM(time_axis_sec, raw_intensities, nominal_sample_sec);
                    peak_width_estimates_sec.Add(fwhm);
                }
            }

            if (peak_width_estimates_sec.Count == 0)
            {
                Console.WriteLine("There were no LC peaks detected in the data");
                return -1.0f;
            }

            return (float)(Utilities.ConvertFloatToDouble(peak_width_estimates_sec.ToArray()).Median()) * SQRT_ONE_OVER_TWO_LN_HALF / NOMINAL_POINTS_ACROSS_LC_PEAK;
        }

        /// <summary>
        /// Builds a matrix of base peak intensities, one row per scan definition. It interpolates
        /// the rows onto a regular grid at the median time step and returns the shorter of the
        /// Nyquist-based and peak-width-based periods. Throws when the median step is not positive.
        /// </summary>
        public static float DetermineBestSamplingPeriod(ControlDataAndParams control_data_and_params, Dictionary<AlignmentScanDefinition, TemporaryControlData> scandef_to_tempdata)
        {
            float median_time_step_sec = CalculateMostCommonTimeStep(control_data_and_params);
            if (median_time_step_sec <= 0)
            {
                throw new ArgumentException($"Invalid delta time sec {median_time_step_sec}");
            }

            // The first dictionary entry's times serve as the time axis for every row. Shorter
            // rows are left zero at the end, and longer rows are cut to this length.
            var first_time_sec_array = scandef_to_tempdata.First().Value.TimesSec.ToArray();
            var temp_data = Matrix.Create(scandef_to_tempdata.Count, first_time_sec_array.Length, 0.0f);
            for (int tidx = 0; tidx < first_time_sec_array.Length; ++tidx)
            {
                int cur_idx = 0;
                foreach (var time_and_data in scandef_to_tempdata)
                {
                    var others = time_and_data.Value.BasePeakIntensities;
                    if (tidx < others.Count)
                    {
                        temp_data[cur_idx, tidx] = others[tidx];
                    }
                    ++cur_idx;
                }
            }

            var regular_times_sec = GetTimeAxis(first_time_sec_array, median_time_step_sec);
            // The width is rounded up to a power of two for the FFT; columns past the grid stay
            // zero.
            var interpolated_data = Matrix.Create(scandef_to_tempdata.Count, HaarUtilities.NextPowerOfTwo(regular_times_sec.Length), 0.0f);       
            for (int tidx = 0; tidx < regular_times_sec.Length; ++tidx)
            {
                Interpolate1D interpolate = new Interpolate1D(first_time_sec_array, regular_times_sec[tidx]);
                for (int r = 0; r < Matrix.Rows(temp_data); ++r)
                {
                    interpolated_data[r, tidx] = interpolate.ProcessPoint(Matrix.GetRow(temp_data, r));
                }
            }

            float nyquist_period_sec = GetNyquistDerivedSamplingPeriodSec(interpolated_data, median_time_step_sec);
            // A failed estimate becomes 1e12 so Math.Min picks the other. If both fail, the period
            // is 1e12 s.
            nyquist_period_sec = nyquist_period_sec > 0 ? nyquist_period_sec : 1e12f;

            float peak_width_period_sec = GetLCPeakWidthDerivedSamplingPeriodSec(regular_times_sec, interpolated_data);
            peak_width_period_sec = peak_width_period_sec > 0 ? peak_width_period_sec : 1e12f;

            float period_sec = Math.Min(nyquist_period_sec, peak_width_period_sec);
            Console.WriteLine($"Periods : Nyquist Based {nyquist_period_sec:E2} s LC Peak Based {peak_width_period_sec:E2} s");
            return period_sec;
        }
    }
}
