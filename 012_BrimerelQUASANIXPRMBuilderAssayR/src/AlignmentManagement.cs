/*
 * Prepares retention-time alignment data for a refinement run. LoadRTAlignParametersFromFile feeds
 * the option lines of the RTAlign constants file through RTAlignConsoleApp's own command-line
 * parser to get ControlParams, then sets the time step from the refinement's peak width.
 * CreateAlignmentData uses those params to build either a shift set over all raw files or control
 * data for the first file. It then checks the first file's rtbin against the current settings,
 * rewriting it fully when small DIA windows are to be combined and otherwise correcting only its
 * analyzer. The check helpers load the rtbin from disk on every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimerel.QUASANIX.Common.SignalProcessing;
using Brimerel.QUASANIX.Glutamate;
using RetentionTimeAlignment;
using RTAlignConsoleApp;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public static class AlignmentManagement
    {
        /// <summary>
        /// Throws ApplicationException when the parser reports a problem or yields no
        /// ControlParams.
        /// </summary>
        public static ControlParams LoadRTAlignParametersFromFile(RefinementParams refinement_params)
        {
            // Load control params from RTAlign const file
            string[] file_lines = File.ReadAllLines(Path.GetFullPath(ResourceConstants.RTAlignConstantsFile));
            // initial argument is empty so RTAlignConsoleApp does not modify or find files
            List<string> console_args = new List<string> { "-f empty" };
            // Change to have absolute path, and remove comments
            foreach (string line in file_lines)
            {
                // Only option lines starting with '-' are kept; blank lines are skipped.
                if (!line.StartsWith('-'))
                {
                    // A dash preceded by spaces also fails this test, because only the first
                    // character is checked.
                    continue;
                }

                // Everything from the first // onward is dropped and trailing spaces trimmed, so
                // "-a 1   // note" becomes "-a 1".
                int cidx = line.IndexOf("//");
                string new_line = line;
                if (cidx >= 0)
                {
                    new_line = line.Substring(0, cidx).TrimEnd();
                }

                console_args.Add(new_line);
            }

            Tuple<int, InputOptions> parsed_args = RTAlignConsoleApp.CommandLine.ParseInputOptions(console_args.ToArray());
            // A positive first item from the parser is treated as a parse failure; the second item
            // holds the parsed options.
            if (parsed_args.Item1 > 0)
            {
                throw new ApplicationException("Problem parsing arguments");
            }

            List<ControlParams> control_params_list = Processing.ConvertArgsToControlParams(parsed_args.Item2);
            if (control_params_list.Count == 0)
            {
                throw new ApplicationException($"No controlparams created from {ResourceConstants.RTAlignConstantsFile}");
            }

            // Only the first set is kept, and its DeltaTimeSec from the file is replaced by a
            // fifth of the apex peak width; a 10 s width gives 2.0 s.
            ControlParams control_params = control_params_list.First();

            // overwrite some fields
            control_params.DeltaTimeSec = (float)refinement_params.ApexLCPeakWidthSec / 5.0f;

            return control_params;
        }

        /// <summary>
        /// Returns at once when there are no raw files; otherwise the first raw file's rtbin is
        /// checked after whichever branch runs.
        /// </summary>
        public static void CreateAlignmentData(RefinementParams refinement_params, ProgressReporter progress_reporter = null)
        {
            // Create the control data
            List<string> raw_files = refinement_params.RawFiles.Files;
            if (raw_files.Count == 0)
            {
                return;
            }

            ControlParams control_params = LoadRTAlignParametersFromFile(refinement_params);

            // A shift set is built only for GPF runs with more than one file, and its name is
            // stored on the params; the other two branches set the name to an empty string.
            if (raw_files.Count > 1 && refinement_params.IsGPF)
            {
                // take the shift of the first file as reference, and multiple others
                Utilities.ReportProgressMessage(progress_reporter, "Creating Alignment Maps");
                refinement_params.RTShiftsetName = Simulation.LoadControlDataAndCreateShiftSet(control_params, raw_files,
                    null, progress_reporter
                );
            }
            else if (!refinement_params.HasRepeatedScans)
            {
                // Nothing to do
                refinement_params.RTShiftsetName = string.Empty;
            }
            else
            {
                // With repeated scans, control data is generated for the first file only.
                Utilities.ReportProgressMessage(progress_reporter, "Creating Alignment Maps");
                // just the one
                Simulation.GetControlData(raw_files.First(), control_params, null, progress_reporter);
                refinement_params.RTShiftsetName = string.Empty;
            }

            // Load the data, based on the rtbin filename, convert it
            string first_raw = raw_files.First();
            // The rtbin path comes from the first raw file; if no earlier step produced that file,
            // the method ends with nothing converted.
            string first_rtbin = FileNameConversions.ConvertFileToControlFile(first_raw);
            // If this file does not exist, dont change anything
            if (!File.Exists(first_rtbin))
            {
                return;
            }

            // A full reconversion runs only when combining is both shown and enabled and the file
            // fails the settings check. The 200, 1000 and 50 values below must match the ones
            // RTBinExistsWithCorrectSettings tests for, or the file is rebuilt on every call.
            if (refinement_params.CombineSmallDIAWindows.IsVisible &&
                refinement_params.CombineSmallDIAWindows.Value &&
                !RTBinExistsWithCorrectSettings(first_rtbin, refinement_params))
            {
                Utilities.ReportProgressMessage(progress_reporter, "Combine Small DIA Windows");
                ConvertRTBin.Run(new ConvertOptions
                {
                    InputFile = first_raw,
                    OutputFile = first_rtbin,
                    MassAnalyzer = GetRawFileAnalyzer(refinement_params),
                    FirstMass = 200,
                    LastMass = 1000,
                    IsolationWidth = 50,
                    PeriodSec = control_params.DeltaTimeSec,
                    HaarLevel = control_params.HaarLevel,
                    ProgressReporter = progress_reporter
                });
            }
            else if (!RTBinExistsWithCorrectAnalyzer(first_rtbin, refinement_params))
            {
                // Reached when combining is off or the settings already match; the analyzer is
                // rewritten only if some entry differs from the selected one.
                ConvertRTBinAnalyzer(first_rtbin, refinement_params);
            }
        }

        /// <summary>
        /// The raw-file analyzer code of the chosen analyzer, as RTAlignConsoleApp's convert verb
        /// takes it: 0 ITMS, 1 FTMS, 2 Astral.
        /// </summary>
        public static int GetRawFileAnalyzer(RefinementParams refinement_params) => refinement_params.GetAnalyzerType() switch
        {
            InstTimeUtils.AnalyzerType.LinearTrap => 0,
            InstTimeUtils.AnalyzerType.Orbitrap => 1,
            InstTimeUtils.AnalyzerType.Astral => 2,
            var other => (int)other,
        };

        /// <summary>
        /// Returns false for a missing file; an rtbin with no data entries counts as matching,
        /// since All is true on an empty sequence.
        /// </summary>
        public static bool RTBinExistsWithCorrectAnalyzer(string rtbin_file, RefinementParams refinement_params)
        {
            if (!File.Exists(rtbin_file))
            {
                return false;
            }

            ControlDataAndParams first_data = new ControlDataAndParams(rtbin_file);

            // First, make sure that all the scan definitions are the same analyzer
            return first_data.Data.All(x => (int)x.ScanDef.Analyzer == GetRawFileAnalyzer(refinement_params));
        }

        /// <summary>
        /// Overwrites the rtbin in place with the converted data; a missing file is left untouched.
        /// </summary>
        public static void ConvertRTBinAnalyzer(string rtbin_file, RefinementParams refinement_params)
        {
            if (!File.Exists(rtbin_file))
            {
                return;
            }

            ControlDataAndParams rtbin = new ControlDataAndParams(rtbin_file);
            // The code from GetRawFileAnalyzer is cast directly to MZAnalyzer, so both numberings
            // have to agree.
            ScanDefConversionParams analyzer = new ScanDefConversionParams((MZAnalyzer)GetRawFileAnalyzer(refinement_params), -1, -1, -1, -1);
            // Change just the analyzer, not wid, etc
            // Convert to this analyzer
            ControlDataAndParams new_rtbin = ControlDataConversion.ConvertScanDefinitions(rtbin, analyzer);
            // write to file
            new_rtbin.SerializeToBinary(rtbin_file);
        }

        /// <summary>
        /// MS1 entries are ignored, and a file with no other entries fails the check.
        /// </summary>
        private static bool RTBinExistsWithCorrectSettings(string rtbin_file, RefinementParams refinement_params)
        {
            if (!File.Exists(rtbin_file))
            {
                return false;
            }

            ControlDataAndParams first_data = new ControlDataAndParams(rtbin_file);
            var first_data_list = first_data.Data.Where(x => x.ScanDef.MSOrder != MSOrderType.MS1).ToList();
            if (first_data_list.Count == 0)
            {
                return false;
            }

            // reject if the analyzer differs
            if (!first_data_list.All(x => (int)x.ScanDef.Analyzer == GetRawFileAnalyzer(refinement_params)))
            {
                return false;
            }

            // The mass limits must equal 200 and 1000 to within 1e-12, whereas the isolation width
            // check below allows a tolerance of 10 around 50.
            bool isOK = first_data_list.All(x => Utilities.NearlyEqual((double)x.ScanDef.FirstMass, 200.0, 0.000000000001));
            if (!isOK)
            {
                return false;
            }

            isOK = first_data_list.All(x => Utilities.NearlyEqual((double)x.ScanDef.LastMass, 1000.0, 0.000000000001));
            if (!isOK)
            {
                return false;
            }

            isOK = first_data_list.All(x => Utilities.NearlyEqual((double)x.ScanDef.IsolationWidth, 50.0, 10.0));
            return isOK;
        }
    }
}
