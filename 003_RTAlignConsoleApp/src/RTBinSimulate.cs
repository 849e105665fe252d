/*
 * Adds a command-line verb that aligns one .rtbin experiment against an .rtbin control. Run
 * validates both paths and loads both files. It then collects the experiment scan definitions that
 * the control can match and narrows the control to them before running a real-time alignment
 * simulation with fixed parameters. It returns 0 on success, and on any exception, including no
 * matching scan definitions, it prints the exception and returns 1.
 */
using CommandLine;
using CommandLine.Text;
using RetentionTimeAlignment;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace RTAlignConsoleApp
{
    /// <summary>
    /// Command line options model for running realtime alignment simulations of 2 rtbin files
    /// </summary>
    [Verb("rtbinsimulate", HelpText = "Simulate one rtbin alignment against another.")]
    public class RTBinSimulateOptions
    {
        [Option('c', "control_file", Required = true, HelpText = "Specify a .rtbin control file file")]
        public string ControlFile { get; set; } = string.Empty;


        [Option('e', "experiment_file", Required = true, HelpText = "Specify another .rtbin file to align to the control")]
        public string ExperimentFile { get; set; } = string.Empty;

        /// <summary>
        /// Supplies the sample invocation that the command line library shows in its generated
        /// help.
        /// </summary>
        public static IEnumerable<Example> Examples
        {
            get
            {
                yield return
                    new Example("Typical", new RTBinSimulateOptions
                    {
                        ControlFile = "control_data_file.rtbin",
                        ExperimentFile = "experiment_data_file.rtbin"
                    });
            }
        }
    }

    /// <summary>
    /// Entry point to perform simulations on preconverted control and experiment .rtbin files
    /// </summary>
    public class RTBinSimulate
    {
        /// <summary>
        /// Validates the provided command line options
        /// </summary>
        /// <param name="options"></param>
        /// <exception cref="ArgumentException"></exception>
        private static void ValidateOptions(RTBinSimulateOptions options)
        {
            // Each file's extension is checked before its existence and compared case-sensitively.
            // Both extension failures share one message that does not say which file was wrong.
            if (Path.GetExtension(options.ControlFile) != ".rtbin")
            {
                throw new ArgumentException("Input file must have rtbin extension");
            }

            if (options.ControlFile == string.Empty || !File.Exists(options.ControlFile))
            {
                throw new ArgumentException($"Invalid file argument { options.ControlFile }");
            }

            if (Path.GetExtension(options.ExperimentFile) != ".rtbin")
            {
                throw new ArgumentException("Input file must have rtbin extension");
            }

            if (options.ExperimentFile == string.Empty || !File.Exists(options.ExperimentFile))
            {
                throw new ArgumentException($"Invalid file argument { options.ExperimentFile }");
            }
        }

        public static int Run(RTBinSimulateOptions options)
        {
            try
            {
                ValidateOptions(options);

                ControlDataAndParams control = new ControlDataAndParams(options.ControlFile);
                ControlDataAndParams experiment = new ControlDataAndParams(options.ExperimentFile);

                HashSet<AlignmentScanDefinition> masked_scans = new HashSet<AlignmentScanDefinition>();
                // Collects each experiment scan definition that the control can match. The set
                // holds experiment-side definitions, and a repeated definition is kept once.
                foreach (var control_data in experiment.Data)
                {
                    if (control.MatchesAControlScan(control_data.ScanDef))
                    {
                        masked_scans.Add(control_data.ScanDef);
                    }
                }
                // When nothing matches, the error lists both files' scan definitions so that the
                // mismatch can be seen. It is caught below and printed with exit code 1.
                if (masked_scans.Count == 0)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("\nControl Scan Defs");
                    foreach (var cd in control.Data)
                    {
                        sb.AppendLine(cd.ScanDef.ToString());
                    }

                    sb.AppendLine("\nExperment Scan Defs");
                    foreach (var cd in experiment.Data)
                    {
                        sb.AppendLine(cd.ScanDef.ToString());
                    }

                    throw new ApplicationException($"There were no matching Scan Definitions\n{sb.ToString()}");
                }
                // Narrows the control using the matched experiment definitions before the
                // alignment is built from it.
                control.KeepOnlySelectedData(masked_scans);

                // Uses the same fixed real-time settings as PerformSimulation, but no user
                // start-time bounds or method-based mask width are set.
                RealTimeParams real_time_params = new RealTimeParams(17,
                    0, 0,
                    -1.0f, -1.0f,
                    0.75f, -1.0f, "");

                OutputNames output_names = new OutputNames(options.ControlFile, options.ExperimentFile, "");

                Simulation.RunSimulation(experiment,
                    new RealTimeAlignment(control, real_time_params),
                    output_names, false, null);
            }
            catch(Exception e)
            {
                Console.WriteLine(e.ToString());
                return 1;
            }

            return 0;
        }
    }
}
