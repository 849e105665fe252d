/*
 * Runs the real-time retention time alignment offline and defines its per-scan input and tuning
 * parameters. It replays either raw-file scans or cached, compressed control data through a
 * RealTimeAlignment. Control data is cached in a control file named from the raw file. That file
 * is reused only when its stored parameters match the requested ones; otherwise the data is
 * extracted again and written back. Autocorrelation runs feed control data through an alignment
 * against itself, and their saved statistics are reloaded to compute ValidationParams thresholds.
 * Before any run, validation params are computed if missing, and only then is the
 * RealTimeAlignment built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Accord.Math;

using BrimerelFisher.CommonCore.Data.Interfaces;

using Brimerel.QUASANIX.Common.SignalProcessing;

namespace RetentionTimeAlignment
{
    /// <summary>
    /// Holds one acquired spectrum as handed to the alignment; the mass and intensity arrays are
    /// kept by reference, not copied, so later writes by the caller to those arrays are seen
    /// through this object.
    /// </summary>
    public class RealTimeInputData
    {
        public float RetentionTimeSec { get; } // Retention time of scan
        public float[] Masses { get; } // array of masses
        public float[] Intensities { get; } // array of intensities
        public AlignmentScanDefinition ScanDefinition { get; } // Scan definition.  Only DIA allowed for now
        /// <summary>
        /// Left at its default of 0 when omitted, as the raw-file simulation does.
        /// </summary>
        public uint ScanNumber { get; } // Only used for debugging

        public RealTimeInputData(float retention_time_sec, float[] masses, float[] intensities, AlignmentScanDefinition scan_def, uint scan_number = 0)
        {
            RetentionTimeSec = retention_time_sec;
            Masses = masses;
            Intensities = intensities;
            ScanDefinition = scan_def;
            ScanNumber = scan_number;
        }
    }

    /// <summary>
    /// Tuning for the real-time alignment; it can be duplicated with the copy constructor and is
    /// written out by GetFlatBuffer in a fixed field order.
    /// </summary>
    public class RealTimeParams
    {
        private const float DEFAULT_APEX_WIDTH_THRESHOLD = 0.75f; // >= 0.5.  Narrower apexes have a fwhm that is narrower than this.  Narrower apex count against us
        /// <summary>
        /// Default TestChunkSize; multiplied by the step size it also sets the coherence window
        /// used when updating estimates, e.g. 17 * 0.5 s = 8.5 s.
        /// </summary>
        private const int DEFAULT_TEST_CHUNK_SIZE = 17;
        private const int DEFAULT_BACKGROUND_SUBTRACT_SIZE = 0;
        private const int DEFAULT_BACKGROUND_SKIP_SIZE = 0;
        /// <summary>
        /// The -1 default is shared by both user time bounds and the method time; a method time of
        /// 0 or less keeps the default mask width.
        /// </summary>
        private const float DEFAULT_BOUNDS = -1;
        private const float DEFAULT_MASK_WIDTH_SEC = 600;
        /// <summary>
        /// Fraction of the method length, converted to seconds, that becomes the mask width.
        /// </summary>
        public const float METHOD_TIME_TO_MASK_WIDTH = 0.25f;
        private int _test_chunk_size;

        /// <summary>
        /// The setter only rejects negative values, so 0 is accepted here even though the main
        /// constructor refuses it; the copy constructor goes through this setter.
        /// </summary>
        public int TestChunkSize
        {
            get
            {
                return _test_chunk_size;
            }

            set
            {
                if (value < 0)
                {
                    throw new ArgumentException(string.Format("Test Chunk Size {0} is < 0", value));
                }

                _test_chunk_size = value;
            }
        }
        public float ApexWidthThreshold { get; set; } = DEFAULT_APEX_WIDTH_THRESHOLD;
        /// <summary>
        /// Set directly, the two background sizes skip the skip-versus-subtract check that the main
        /// constructor applies.
        /// </summary>
        public int BackgroundSubtractSize { get; set; }
        public int BackgroundSkipSize { get; set; }
        public float UserMinimumTimeSec { get; set; } = DEFAULT_BOUNDS;
        public float UserMaximumTimeSec { get; set; } = DEFAULT_BOUNDS;
        public float MaskWidthSec { get; set; } = DEFAULT_MASK_WIDTH_SEC;

        /// <summary>
        /// Copies every property value; the autocorrelation run relies on this to alter a copy
        /// without touching the caller's instance.
        /// </summary>
        public RealTimeParams(RealTimeParams p)
        {
            TestChunkSize = p.TestChunkSize;
            BackgroundSubtractSize = p.BackgroundSubtractSize;
            BackgroundSkipSize = p.BackgroundSkipSize;
            ApexWidthThreshold = p.ApexWidthThreshold;
            UserMinimumTimeSec = p.UserMinimumTimeSec;
            UserMaximumTimeSec = p.UserMaximumTimeSec;
            MaskWidthSec = p.MaskWidthSec;
        }

        public RealTimeParams(int test_chunk_size = DEFAULT_TEST_CHUNK_SIZE,
                                int background_subtract_size = DEFAULT_BACKGROUND_SUBTRACT_SIZE,
                                int background_skip_size = DEFAULT_BACKGROUND_SKIP_SIZE,
                                float user_minimum_time_sec = DEFAULT_BOUNDS,
                                float user_maximum_time_sec = DEFAULT_BOUNDS,
                                float apex_width_threshold = DEFAULT_APEX_WIDTH_THRESHOLD,
                                float method_time_min = DEFAULT_BOUNDS,
                                string file_output_suffix = "")
        {

            // Rejects 0 as well as negatives, stricter than the TestChunkSize setter.
            if (test_chunk_size <= 0)
            {
                throw new ArgumentException("Test chunk size cannot be <= 0");
            }

            // Both ends are inclusive: 0 and 1 pass, 1.01 throws.
            if (apex_width_threshold < 0 || apex_width_threshold > 1)
            {
                throw new ArgumentException("FWHM Threshold cannot be outside the range 0-1");
            }

            if (background_skip_size < 0)
            {
                throw new ArgumentException("Background skip size must be >= 0");
            }

            // Only enforced when subtraction is on: subtract 5 with skip 5 throws, subtract 6 with
            // skip 5 passes, and subtract 0 passes with any non-negative skip.
            if (background_subtract_size > 0 && background_subtract_size <= background_skip_size)
            {
                throw new ArgumentException(String.Format("Background skip size {0} must be < background subtract size {1}",
                                                            background_skip_size, background_subtract_size));
            }

            TestChunkSize = test_chunk_size;
            BackgroundSubtractSize = background_subtract_size;
            BackgroundSkipSize = background_skip_size;
            UserMinimumTimeSec = user_minimum_time_sec;
            UserMaximumTimeSec = user_maximum_time_sec;
            ApexWidthThreshold = apex_width_threshold;
            // Mask width scales with method length, e.g. a 60 min method gives 3600 s * 0.25 = 900 s;
            // a method time of 0 or less keeps the 600 s default.
            MaskWidthSec = (method_time_min > 0) ? method_time_min * 60 * METHOD_TIME_TO_MASK_WIDTH : DEFAULT_MASK_WIDTH_SEC;
        }

        /// <summary>
        /// Writes the seven parameters as an FBRealTimeParams table; the argument order must match
        /// the generated CreateFBRealTimeParams signature, and the returned offset only has meaning
        /// inside the same builder.
        /// </summary>
        public Google.FlatBuffers.Offset<RTSerialization.FBRealTimeParams> GetFlatBuffer(Google.FlatBuffers.FlatBufferBuilder builder)
        {
            return RTSerialization.FBRealTimeParams.CreateFBRealTimeParams(builder, TestChunkSize, BackgroundSubtractSize, BackgroundSkipSize,
                                                                           UserMinimumTimeSec, UserMaximumTimeSec, ApexWidthThreshold,
                                                                           MaskWidthSec);
        }
    }

    /// <summary>
    /// Stateless entry points; all caching goes through files on disk named by OutputNames and
    /// FileNameConversions.
    /// </summary>
    public static class Simulation
    {
        /// <summary>
        /// Uses the control file for both control and experiment names, so the stats path is that
        /// of its autocorrelation; a stats file already on disk skips loading control data
        /// entirely.
        /// </summary>
        public static ValidationParams GetAutoCorrelationThresholds(string control_raw_file_name, ControlParams control_params, RealTimeParams real_time_params)
        {
            OutputNames output_names = new OutputNames(control_raw_file_name, control_raw_file_name, "");

            if (File.Exists(output_names.AutoCorrSimulationResultFile))
            {
                return LoadStatsFileAndComputeThresholds(output_names.AutoCorrSimulationResultFile);
            }

            // Loads cached control data or extracts it from the raw file.
            ControlDataAndParams control_data_and_params = GetControlData(control_raw_file_name, control_params);

            return GetAutoCorrelationThresholds(new OutputNames(control_raw_file_name, control_raw_file_name, ""), control_data_and_params,
                                                                                                        real_time_params);
        }

        /// <summary>
        /// Runs the autocorrelation only when the stats file is missing; the metrics that run
        /// returns are discarded and thresholds always come from reloading stats_file, so the run's
        /// save step has to write that file.
        /// </summary>
        public static ValidationParams GetAutoCorrelationThresholds(OutputNames output_names, ControlDataAndParams control_data_and_params, RealTimeParams real_time_params)
        {
            string stats_file = output_names.AutoCorrSimulationResultFile;

            if (!File.Exists(stats_file))
            {
                Console.WriteLine("\nNo Autocorrelation Exists for {0}, Compute it...", output_names.BareControlName);
                RunAutoCorrelationSimulation(control_data_and_params, real_time_params, output_names);
            }
            else
            {
                Console.WriteLine("\nAutocorrelation for {0} Previously Calculated, Load Results...", output_names.BareControlName);
            }

            return LoadStatsFileAndComputeThresholds(stats_file);
        }

        /// <summary>
        /// Parses the saved per-evaluation metrics and derives the thresholds from them.
        /// </summary>
        public static ValidationParams LoadStatsFileAndComputeThresholds(string stats_file)
        {
            List<AlignmentMetrics> loaded_metrics = MetricUtilities.Load(stats_file);
            ValidationParams validation_params = EstimationValidation.ComputeThresholds(loaded_metrics);

            return validation_params;
        }

        /// <summary>
        /// Order matters: experiment scan definitions are first replaced by the control's exact
        /// instances, validation params are computed if missing, and only then is the
        /// RealTimeAlignment built from control_data.
        /// </summary>
        public static void DetermineThresholdsAndRunSimulation(OutputNames output_names, ControlDataAndParams control_data,
                                                               ControlDataAndParams experiment_data,
                                                               RealTimeParams real_time_params)
        {
            // To run a simulation we need to know the exact AlignmentScans for the experiment file and the control file
            foreach (ControlData scan_data in experiment_data.Data)
            {
                // Experiment scans without a matching control definition keep their own definition
                // unchanged.
                if (control_data.MatchesAControlScan(scan_data.ScanDef))
                {
                    // Mutates experiment_data in place, so the caller's objects carry the
                    // control's scan definitions afterwards.
                    scan_data.ScanDef = control_data.MakeScanDefExactlyEqual(scan_data.ScanDef);
                }
            }

            // A. Determine the thresholds for real time and serialize to the control
            control_data.ComputeAndSaveValidationParamsIfNonExistant();

            // B. Run the real time simulation
            RealTimeAlignment rt_alignment = new RealTimeAlignment(control_data, real_time_params);
            // Replays the experiment's compressed data, not its raw file.
            RunSimulation(experiment_data, rt_alignment, output_names, is_auto_corr_simulation: false);
        }

        /// <summary>
        /// Returns true when the control file exists and its stored parameters match; as a side
        /// effect it may copy the stored step size into control_params.
        /// </summary>
        public static bool FileExistsAndLoadedParametersMatch(ControlParams control_params, string control_file_name)
        {
            if (false == System.IO.File.Exists(control_file_name))
            {
                return false;
            }

            // Deserializes the whole file just to read its parameters; on a match GetControlData
            // deserializes it a second time.
            ControlDataAndParams control_data_and_params = new ControlDataAndParams();
            control_data_and_params.Deserialize(control_file_name);

            bool files_match = true;
            if (control_data_and_params.Params != control_params)
            {
                // A requested DeltaTimeSec of 0 accepts whatever step size was stored: e.g.
                // requested 0 with stored 0.5 and all else equal, control_params.DeltaTimeSec
                // becomes 0.5 and the file is reused.
                if (control_params.DeltaTimeSec == 0 && control_data_and_params.Params.AllButStepSizeEquals(control_params))
                {
                    control_params.DeltaTimeSec = control_data_and_params.Params.DeltaTimeSec;
                    System.Console.WriteLine("Use Loaded File Having Stepsize {0:F4} s", control_data_and_params.Params.DeltaTimeSec);
                    files_match = true;
                }
                else
                {
                    System.Console.WriteLine("Parameters for Saved File Don't Match Input Parameters, Re-extract Data");
                    files_match = false;
                }
            }

            return files_match;
        }

        /// <summary>
        /// Returns control data for a raw file, reusing the cached control file when parameters
        /// match, otherwise extracting it and writing it to that file so the next call can reuse
        /// it.
        /// </summary>
        public static ControlDataAndParams GetControlData(string raw_file_name, ControlParams control_params, ScanDefConversionParams conversion_params = null,
                                                          IProgressReporter progress_reporter = null)
        {
            string control_file_name = FileNameConversions.ConvertFileToControlFile(raw_file_name);

            // On a match with a requested step size of 0, control_params takes on the stored step
            // size here.
            bool file_params_match = FileExistsAndLoadedParametersMatch(control_params, control_file_name);

            ControlDataAndParams control_data_and_params = new ControlDataAndParams();
            if (file_params_match)
            {
                control_data_and_params.Deserialize(control_file_name);
            }
            else
            {
                control_data_and_params =
                    ExtractData.ExtractControlDataForMode(raw_file_name, control_params, conversion_params, progress_reporter);

                control_data_and_params.SerializeToBinary(control_file_name, progress_reporter);
            }

            return control_data_and_params;
        }

        /// <summary>
        /// Makes sure each raw file has a cached control file, then builds the shift set from the
        /// whole list; the control data loaded in the loop is discarded.
        /// </summary>
        public static string LoadControlDataAndCreateShiftSet(ControlParams control_params, List<string> raw_file_names, ScanDefConversionParams conversion_params = null,
                                                              IProgressReporter progress_reporter = null, bool check_for_repeated_scans = false)
        {
            // The shared-scan check runs only on request and throws ApplicationException when the
            // files don't share alignment scans.
            if (check_for_repeated_scans && !ExtractData.HasRepeatedScans(raw_file_names, control_params))
            {
                throw new System.ApplicationException("These raw files don't share the same set of alignment scans");
            }

            // cnt only advances when a progress reporter is present, giving messages 1 / N through
            // N / N.
            int cnt = 1;
            foreach (string raw_file_name in raw_file_names)
            {
                if (progress_reporter != null)
                {
                    progress_reporter.SetProgressTextMessage(string.Format("Creating RT Alignment Maps: {0} / {1}", cnt++, raw_file_names.Count));
                }
                GetControlData(raw_file_name, control_params, conversion_params, progress_reporter);
            }

            return ExtractData.CreateShiftSetFile(control_params, raw_file_names, progress_reporter, true);
        }

        /// <summary>
        /// Picks the progress text; false gives the correlation label.
        /// </summary>
        private static string GetMessageForProgress(bool is_auto_corr_simulation)
        {
            return (!is_auto_corr_simulation) ? "Correlation Simulation" : "Autocorrelation Simulation";
        }

        /// <summary>
        /// Run simulation for where the control_raw_file_name is used to do the calibration,
        /// and the experiment_raw_file_name is run in pseudorealtime.
        /// </summary>
        /// <param name="control_raw_file_name"></param>
        /// <param name="experiment_raw_file_name"></param>
        /// <param name="control_params"></param>
        /// <param name="real_time_params"></param>
        /// <param name="is_auto_corr_simulation">If computing stats for thresholds, </param>
        /// <param name="progress_reporter"></param>
        /// <returns>Returns list of estimates used to determine thresholds</returns>
        /// <exception cref="ApplicationException"></exception>
        public static List<AlignmentMetrics> RunSimulation(
                                                           string control_raw_file_name,
                                                           string experiment_raw_file_name,
                                                           ControlParams control_params,
                                                           RealTimeParams real_time_params,
                                                           bool is_auto_corr_simulation = false,
                                                           IProgressReporter progress_reporter = null
                                                           )
        {
            // Loads or extracts the calibration data of the control raw file.
            ControlDataAndParams control_data_and_params = GetControlData(control_raw_file_name, control_params, null, progress_reporter);

            // Collects every scan definition in the experiment raw file, used to drop control
            // scans the experiment never acquires.
            HashSet<AlignmentScanDefinition> experiment_filters = FindScanFilters.FindAllFilters(experiment_raw_file_name, control_params);

            // Filter the scans to make sure there are control data that matches

            List<ControlData> filtered_control_data = new List<ControlData>();
            foreach (ControlData scan_data in control_data_and_params.Data)
            {
                if (experiment_filters.Contains(scan_data.ScanDef))
                {
                    filtered_control_data.Add(scan_data);
                }
            }

            // With no shared definitions there is nothing to align, so the run stops here.
            if (filtered_control_data.Count == 0)
            {
                throw new ApplicationException(String.Format("There are no matching scan definitions in file {0} to the control file {1}",
                                                                    experiment_raw_file_name, control_raw_file_name));
            }

            control_data_and_params.Data = filtered_control_data; // Make sure only the filtered control data is used for anything

            // Validation params are computed from the filtered data only, and they must exist
            // before RealTimeAlignment is constructed.
            control_data_and_params.ComputeAndSaveValidationParamsIfNonExistant();
            RealTimeAlignment real_time_alignment = new RealTimeAlignment(control_data_and_params, real_time_params);

            OutputNames output_names = new OutputNames(control_raw_file_name, experiment_raw_file_name, "");

            IRawDataPlus raw_file = Utilities.OpenRawFile(experiment_raw_file_name);
            BrimerelFisher.CommonCore.Data.Business.RunHeader run_header = raw_file.RunHeader;

            string message = GetMessageForProgress(is_auto_corr_simulation);
            Utilities.ReportProgressMessage(progress_reporter, message, true);

            ProgressToConsole pc = new ProgressToConsole(run_header.LastSpectrum, message, report_fraction: 0.05);
            for (int scan_number = run_header.FirstSpectrum; scan_number <= run_header.LastSpectrum; ++scan_number)
            {
                // Percent done is scan_number / LastSpectrum, e.g. scan 500 of 2000 reports 25.
                Utilities.ReportProgressAmount(progress_reporter, (int)((double)scan_number/ (double)run_header.LastSpectrum * 100.0));
                pc.ReportProgressPeriodically();

                // Builds the definition from the scan's filter with the same control_params, so it
                // compares like for like with the control's definitions.
                AlignmentScanDefinition rt_scan_def = new AlignmentScanDefinition(raw_file.GetFilterForScanNumber(scan_number), control_params);

                // If we are doing autocorrelation, then we are running on control scans
                if (real_time_alignment.IsControlScanDefinition(rt_scan_def))
                {
                    // Only control-type scans are centroided; every other scan is passed over
                    // without reading its spectrum.
                    var spectrum = Centroider.GetCentroidedSpectrum(raw_file, scan_number);
                    // ScanTimeMin is in minutes, and times 60 gives the seconds RetentionTimeSec
                    // expects, e.g. 12.5 min becomes 750 s.
                    RealTimeInputData data = new RealTimeInputData(spectrum.ScanTimeMin * 60, spectrum.Masses, spectrum.Intensities, rt_scan_def);
                    real_time_alignment.EstimateTime(data);
                }
            }
            pc.FinalMessage();

            // Writes the collected metrics under names built from the control and experiment raw
            // files and returns them.
            return real_time_alignment.SaveSimulationData(output_names, is_auto_corr_simulation);
        }

        /// <summary>
        /// Runs the control data against itself to collect the statistics that thresholds are
        /// computed from.
        /// </summary>
        public static List<AlignmentMetrics> RunAutoCorrelationSimulation(
                                           ControlDataAndParams control_data_and_params,
                                           RealTimeParams real_time_params,
                                           OutputNames output_names,
                                           IProgressReporter progress_reporter = null)
        {
            // Works on a copy so the caller's parameters keep their background and bound settings.
            RealTimeParams real_time_params_no_bkgd = new RealTimeParams(real_time_params);

            // Crosscorrelation doesn't support background subtraction
            real_time_params_no_bkgd.BackgroundSubtractSize = 0;
            // Resets both user bounds to the -1 default of the RealTimeParams constructor.
            real_time_params_no_bkgd.UserMinimumTimeSec = -1;
            real_time_params_no_bkgd.UserMaximumTimeSec = -1;

            // Allow all starting points for autocorrelation
            ControlDataAndParams control_data_and_params_new_validation_params =
                new ControlDataAndParams(control_data_and_params.Params, control_data_and_params.Data)
                { ValidationParams = new ValidationParams() };

            RealTimeAlignment real_time_alignment = new RealTimeAlignment(control_data_and_params_new_validation_params, real_time_params_no_bkgd);

            // The control data doubles as the experiment data here.
            return RunSimulation(control_data_and_params_new_validation_params, real_time_alignment,
                                                                output_names, is_auto_corr_simulation: true, progress_reporter);
        }

        /// <summary>
        /// Replays compressed data one column, i.e. one time point, at a time, in time-major order
        /// so every scan definition sees time t before any sees t+1.
        /// </summary>
        public static List<AlignmentMetrics> RunSimulation(ControlDataAndParams experiment_data_and_params,
                                                           RealTimeAlignment rt_alignment,
                                                           OutputNames output_names,
                                                           bool is_auto_corr_simulation,
                                                           IProgressReporter progress_reporter = null)
        {
            List<ControlData> experiment_data = experiment_data_and_params.Data;

            // First() throws InvalidOperationException on empty Data; only the first scan's column
            // count is read.
            var time_cols = experiment_data.First().NumTimeCols;
            // Stops at whichever is shorter, e.g. 300 time columns and 250 evaluations run 250
            // steps.
            int num_evaluations = Math.Min(time_cols, rt_alignment.NumEvaluations);

            string message = GetMessageForProgress(is_auto_corr_simulation);

            Utilities.ReportProgressMessage(progress_reporter, message, true);

            ProgressToConsole progress = new ProgressToConsole(num_evaluations, message, report_fraction: 0.05);

            for (int time_index = 0; time_index < num_evaluations; ++time_index)
            {
                // E.g. time_index 50 of 200 reports 25 percent; the loop never reaches 100, which
                // is reported once it ends.
                Utilities.ReportProgressAmount(progress_reporter, (int)((double)time_index / (double)num_evaluations * 100.0));

                progress.ReportProgressPeriodically();

                foreach (ControlData scan_data in experiment_data)
                {
                    // In the case of autocorrelation, all control scans will be loaded,
                    // so it will be up to only run the control scans through.
                    if (rt_alignment.IsControlScanDefinition(scan_data.ScanDef))
                    {
                        // Takes column time_index of the intensity matrix as the spectrum and the
                        // matching time-axis entry as its time in seconds.
                        rt_alignment.EstimateTimeFromCompressedSpectrum(Matrix.GetColumn(scan_data.Intensities, time_index),
                                                                        scan_data.TimeAxisSec[time_index],
                                                                        scan_data.ScanDef);
                    }
                }
            }

            Utilities.ReportProgressAmount(progress_reporter, 100);

            progress.FinalMessage();

            return rt_alignment.SaveSimulationData(output_names, is_auto_corr_simulation);
        }
    }
}
