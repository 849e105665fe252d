/*
 * Builds control data and runs alignment simulations from option sets in which most settings are
 * arrays of candidate values. Each processing method starts a ControlParams from the
 * AlignmentOptions defaults and then overwrites its fields from the options. CreateControlFile and
 * PerformSimulation sweep every combination of values with nested loops, mutating one shared
 * ControlParams (and, for simulation, one RealTimeParams) in place. CreateCombinedControlFile uses
 * only the first value of each array. ConvertArgsToControlParams instead pairs values by index,
 * padding shorter lists with their last value. The three processing entry points catch any
 * exception, print its message and return false.
 */
using RetentionTimeAlignment;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace RTAlignConsoleApp
{
    public enum ProcessingType { CreateControlData, PerformSimulation };

    /// <summary>
    /// Each option array defaults to a single value, so a sweep over it runs once with the default
    /// unless the caller supplies more values. The scalar properties apply unchanged to every sweep
    /// step.
    /// </summary>
    public class AlignmentOptions
    {
        public const double DefaultDeltaMZ = 0.250125;
        public const int DefaultTestChunkSize = 15;
        public const int DefaultHaarCompression = 9;
        public const int DefaultHaarType = 0;
        public const double DefaultPeriodSec = 0.0;
        public const int DefaultExtractionType = 1;
        public const ProcessingType DefaultProcessingType = ProcessingType.CreateControlData;
        public const int DefaultBackgroundSubtractSize = 0;
        public const int DefaultBackgroundSkipSize = 0;
        /// <summary>
        /// Serves as the default for the start-time bounds. PerformSimulation converts minutes to
        /// seconds, so this default becomes -60 s.
        /// </summary>
        public const double DefaultBoundaryNoOperation = -1.0;
        public const double DefaultMinimumIsolationWidth = -1.0;
        public const int DefaultComputeIntrafractionShifts = 0;
        /// <summary>
        /// Feeds the mask width in PerformSimulation: 60 min times 60 gives 3600 s before the
        /// mask-width factor is applied.
        /// </summary>
        public const double DefaultMethodTimeMin = 60.0;

        public string[] ControlFiles { get; set; }
        public string[] OtherFiles { get; set; }
        public ProcessingType ProcessingType { get; set; }
        public int ComputeIntraFractionShift { get; set; }
        public IEnumerable<string> SelectedFilters { get; set; }

        /// <summary>
        /// Builds a fresh set on each call, so duplicate filter strings collapse and a null
        /// selection behaves like no filters. Callers that call it twice per file build the set
        /// twice.
        /// </summary>
        public HashSet<string> GetFilters()
        {
            if (SelectedFilters == null)
            {
                return new HashSet<string>();
            }
            return new HashSet<string>(SelectedFilters);
        }


        /// <summary>
        /// An empty array makes the matching sweep loop run zero times, so no work is done and the
        /// method still reports success. CreateCombinedControlFile reads index 0 and throws on an
        /// empty array instead.
        /// </summary>
        public double[] DeltaMZ { get; set; } = new double[] { DefaultDeltaMZ };
        public int[] TestChunkSize { get; set; } = new int[] { DefaultTestChunkSize };
        public int[] HaarCompression { get; set; } = new int[] { DefaultHaarCompression };
        public int[] HaarType { get; set; } = new int[] { DefaultHaarType };
        public double[] PeriodSec { get; set; } = new double[] { DefaultPeriodSec };
        public int[] ExtractionType { get; set; } = new int[] { DefaultExtractionType };
        public int[] BackgroundSubtractSize { get; set; } = new int[] { DefaultBackgroundSubtractSize };
        public int[] BackgroundSkipSize { get; set; } = new int[] { DefaultBackgroundSkipSize};
        public double MinimumStartTimeMin { get; set; } = DefaultBoundaryNoOperation;
        public double MaximumStartTimeMin { get; set; } = DefaultBoundaryNoOperation;
        public double MinimumIsolationWidth { get; set; } = DefaultMinimumIsolationWidth;
        public double MethodTimeMin { get; set; } = DefaultMethodTimeMin;
    }

    /// <summary>
    /// Static class with functions for executing alignments and creating control files
    /// </summary>
    public static class Processing
    {
        /// <summary>
        /// Processing interface to create a control file containing all ControlData and associated metadata
        /// </summary>
        /// <param name="options"></param>
        public static bool CreateCombinedControlFile(AlignmentOptions options)
        {
            try
            {
                // Starts from the class defaults and then overwrites each setting from the
                // options, so these defaults only matter for fields the options do not cover.
                ControlParams control_parameters = new ControlParams((float)AlignmentOptions.DefaultDeltaMZ,
                    (float)AlignmentOptions.DefaultPeriodSec, AlignmentOptions.DefaultHaarCompression,
                    Brimerel.QUASANIX.Common.SignalProcessing.HaarType.Default, (ExtractionType)AlignmentOptions.DefaultExtractionType,
                    (float)AlignmentOptions.DefaultMinimumIsolationWidth);

                control_parameters.MinimumIsolationWidth = (float)options.MinimumIsolationWidth;

                // Only the first value of each sweep array is used for a combined file. Extra
                // values are ignored, and an empty array throws, which is caught and reported as
                // failure.
                control_parameters.ExtractStepSizeDa = (float)options.DeltaMZ[0];
                control_parameters.HaarLevel = (int)options.HaarCompression[0];
                control_parameters.HaarType = (Brimerel.QUASANIX.Common.SignalProcessing.HaarType)
                    Enum.ToObject(typeof(Brimerel.QUASANIX.Common.SignalProcessing.HaarType), options.HaarType[0]);
                control_parameters.DeltaTimeSec = (float)options.PeriodSec[0];
                control_parameters.ExtractionType = (ExtractionType)
                    Enum.ToObject(typeof(ExtractionType), options.ExtractionType[0]);

                string [] runs = options.ControlFiles;
                // A null ControlFiles throws on Length and is caught in the same way as this
                // check.
                if (runs.Length < 2)
                {
                    throw new ApplicationException("At least 2 files are expected for creating a combined control file");
                }

                // Scan definitions are picked from the first run only and then applied to every
                // run in the set.
                if (options.GetFilters().Count > 0)
                {
                    control_parameters.SelectedScanDefinitions =
                        ScanFilterToScanDef.Convert(runs.First(), control_parameters, options.GetFilters());
                }


                Simulation.LoadControlDataAndCreateShiftSet(
                    control_parameters, runs.ToList(),
                    null, null, false);
            }
            catch(Exception e)
            {
                // Errors are printed, without a newline, and reported as a failure.
                Console.Write(e.Message);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Processing interface to create a control file containing all ControlData and associated metadata
        /// </summary>
        /// <param name="options"></param>
        public static bool CreateControlFile(AlignmentOptions options)
        {
            try
            {
                ControlParams control_parameters = new ControlParams((float)AlignmentOptions.DefaultDeltaMZ,
                    (float)AlignmentOptions.DefaultPeriodSec, AlignmentOptions.DefaultHaarCompression,
                    Brimerel.QUASANIX.Common.SignalProcessing.HaarType.Default, (ExtractionType)AlignmentOptions.DefaultExtractionType,
                    (float)AlignmentOptions.DefaultMinimumIsolationWidth);

                control_parameters.MinimumIsolationWidth = (float)options.MinimumIsolationWidth;
                // The counter is post-incremented, so with three files the messages read 0, 1 and
                // 2 of 3.
                int i = 0;
                foreach (string controlfile in options.ControlFiles)
                {
                    Console.WriteLine($"Working on file {i++} of {options.ControlFiles.Count()} : {controlfile}");

                    // Filter matching is redone for each file from that file's own scans. With no
                    // filters, the definitions stay as constructed.
                    if (options.GetFilters().Count > 0)
                    {
                        control_parameters.SelectedScanDefinitions = 
                            ScanFilterToScanDef.Convert(controlfile, control_parameters, options.GetFilters());
                    }
                    // The nested loops visit every combination while reusing one ControlParams
                    // object. With 2 files, 2 DeltaMZ values, 3 Haar levels and single values
                    // elsewhere, GetControlData runs 2 × 2 × 3 = 12 times.
                    foreach (double dz in options.DeltaMZ)
                    {
                        control_parameters.ExtractStepSizeDa = (float)dz;
                        foreach (int hc in options.HaarCompression)
                        {
                            control_parameters.HaarLevel = (int)hc;
                            foreach (int ht in options.HaarType)
                            {
                                control_parameters.HaarType = (Brimerel.QUASANIX.Common.SignalProcessing.HaarType)
                                    Enum.ToObject(typeof(Brimerel.QUASANIX.Common.SignalProcessing.HaarType), ht);
                                foreach (double ps in options.PeriodSec)
                                {
                                    control_parameters.DeltaTimeSec = (float)ps;
                                    foreach (int et in options.ExtractionType)
                                    {
                                        control_parameters.ExtractionType = (ExtractionType)
                                        Enum.ToObject(typeof(ExtractionType), et);
                                        Simulation.GetControlData(controlfile, control_parameters, null, null);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Console.Write(e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the total number of items returned by the CommandLine Option parser
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public static int GetNumberOfItems(InputOptions options)
        {
            // Returns the length of the longest option list, or 0 when all are empty; with 3
            // DeltaMZ values and 1 value in every other list, it returns 3. TestChunkSize and both
            // background lists count too, although ConvertArgsToControlParams does not read them.
            return Math.Max(
                Math.Max(
                    Math.Max(
                        Math.Max(
                            Math.Max(
                                Math.Max(
                                    Math.Max(
                                        Math.Max(0,
                                        options.DeltaMZ.Count()),
                                        options.ExtractionType.Count()),
                                    options.HaarCompression.Count()),
                                options.HaarType.Count()),
                            options.PeriodSec.Count()),
                        options.TestChunkSize.Count()),
                    options.BackgroundSubtractSize.Count()),
                options.BackgroundSkipSize.Count());
        }

        /// <summary>
        /// An index past the end is clamped to the last element, so shorter lists repeat their
        /// final value. For {0.25, 0.5}, an index of 3 becomes min(3, 1) = 1 and returns 0.5. An
        /// empty sequence throws rather than returning a default.
        /// </summary>
        public static T GetValueOrDefault<T>(IEnumerable<T> vec, int idx)
        {
            int num_values = vec.Count();
            if (num_values == 0)
            {
                throw new ApplicationException("Expecting at least 1 value");
            }
            idx = Math.Min(idx, num_values - 1);
            return vec.ElementAt(idx);
        }

        /// <summary>
        /// Takes the command line options and converts to a list of ControlParam objects
        /// The command line options vectors 
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public static List<ControlParams> ConvertArgsToControlParams(InputOptions options)
        {
            List<ControlParams> control_params_set = new List<ControlParams>();

            // Values are paired by position rather than combined: item i takes the i-th value of
            // each list, or that list's last value when the list is shorter. If only TestChunkSize
            // has 4 values, this yields 4 identical ControlParams. MinimumIsolationWidth is a
            // single value shared by all entries.
            for (int i = 0; i < GetNumberOfItems(options); i++)
            {
                ControlParams control_params = new ControlParams(
                    (float)GetValueOrDefault(options.DeltaMZ, i),
                    (float)GetValueOrDefault(options.PeriodSec, i),
                    GetValueOrDefault(options.HaarCompression, i),
                    (Brimerel.QUASANIX.Common.SignalProcessing.HaarType)Enum.ToObject(typeof(Brimerel.QUASANIX.Common.SignalProcessing.HaarType), 
                                GetValueOrDefault(options.HaarType, i)),
                    (ExtractionType)Enum.ToObject(typeof(ExtractionType),
                                GetValueOrDefault(options.ExtractionType, i)),
                    (float)options.MinimumIsolationWidth );

                control_params_set.Add(control_params);
            }

            return control_params_set;
        }


        /// <summary>
        /// Processing interface to run the simulation to determine the time offsets between control and experiment data
        /// </summary>
        /// <param name="options"></param>
        public static bool PerformSimulation(AlignmentOptions options)
        {
            try
            {
                ControlParams control_parameters = new ControlParams((float)AlignmentOptions.DefaultDeltaMZ,
                    (float)AlignmentOptions.DefaultPeriodSec, AlignmentOptions.DefaultHaarCompression,
                    Brimerel.QUASANIX.Common.SignalProcessing.HaarType.Default, (ExtractionType)AlignmentOptions.DefaultExtractionType,
                    (float)AlignmentOptions.DefaultMinimumIsolationWidth);

                control_parameters.MinimumIsolationWidth = (float)options.MinimumIsolationWidth;
                // The RealTimeParams constructor values are fixed here. Only the start-time
                // bounds, mask width, chunk size and background sizes then come from the options.
                RealTimeParams real_time_params = new RealTimeParams(17,
                    0, 0,
                    -1.0f, -1.0f,
                    0.75f, -1.0f, "");
                // Converts minutes to seconds; a bound of 2.5 min becomes 150 s.
                real_time_params.UserMinimumTimeSec = (float)options.MinimumStartTimeMin * 60.0f;
                real_time_params.UserMaximumTimeSec = (float)options.MaximumStartTimeMin * 60.0f;
                real_time_params.MaskWidthSec = RealTimeParams.METHOD_TIME_TO_MASK_WIDTH *
                    (float)options.MethodTimeMin * 60.0f;

                
                // Every control file runs against every other file for every combination of sweep
                // values. ControlParams and RealTimeParams are mutated in place, so each
                // simulation sees the values set by the enclosing loops.
                foreach (string controlfile in options.ControlFiles)
                {
                    if(options.GetFilters().Count > 0)
                    {
                        control_parameters.SelectedScanDefinitions =
                            ScanFilterToScanDef.Convert(controlfile, control_parameters, options.GetFilters());
                    }

                    foreach(string otherfile in options.OtherFiles)
                    {
                        foreach (double dz in options.DeltaMZ)
                        {
                            control_parameters.ExtractStepSizeDa = (float)dz;
                            foreach (int tcs in options.TestChunkSize)
                            {
                                real_time_params.TestChunkSize = (int)tcs;
                                foreach (int hc in options.HaarCompression)
                                {
                                    control_parameters.HaarLevel = (int)hc;
                                    foreach (int ht in options.HaarType)
                                    {
                                        control_parameters.HaarType = (Brimerel.QUASANIX.Common.SignalProcessing.HaarType)
                                            Enum.ToObject(typeof(Brimerel.QUASANIX.Common.SignalProcessing.HaarType), ht);
                                        foreach (double ps in options.PeriodSec)
                                        {
                                            control_parameters.DeltaTimeSec = (float)ps;
                                            foreach (int et in options.ExtractionType)
                                            {
                                                control_parameters.ExtractionType = (ExtractionType)
                                                    Enum.ToObject(typeof(ExtractionType), et);
                                                foreach (int bss in options.BackgroundSubtractSize)
                                                {
                                                    real_time_params.BackgroundSubtractSize = (int)bss;
                                                    foreach (int bsz in options.BackgroundSkipSize)
                                                    {
                                                        real_time_params.BackgroundSkipSize = (int)bsz;
                                                        // The extension test is case-sensitive. For an
                                                        // .rtbin control, both files are reloaded as
                                                        // ControlDataAndParams on every iteration and
                                                        // control_parameters is not passed. As a result,
                                                        // iterations that differ only in step size, Haar,
                                                        // period, extraction or filter settings repeat the
                                                        // same inputs.
                                                        if (Path.GetExtension(controlfile) == ".rtbin")
                                                        {
                                                            ControlDataAndParams control_data_and_params = new ControlDataAndParams(controlfile);
                                                            ControlDataAndParams experiment_params = new ControlDataAndParams(otherfile);
                                                            OutputNames output_names = new OutputNames(controlfile, otherfile, "");
                                                            Simulation.RunSimulation(experiment_params,
                                                                new RealTimeAlignment(control_data_and_params, real_time_params),
                                                                output_names, false, null);
                                                        }
                                                        else
                                                        {
                                                            // For any other control extension, the files are
                                                            // passed by path together with the swept
                                                            // ControlParams and RealTimeParams.
                                                            Simulation.RunSimulation(controlfile, otherfile, control_parameters, real_time_params, false, null);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure ends the whole sweep. The message is printed and the failure
                // reported.
                Console.Write(e.Message);
                return false;
            }
            return true;
        }
    }
}
