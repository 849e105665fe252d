/*
 * Loads a Skyline transition report from CSV into Transition objects, groups them into Precursor
 * objects by precursor name and file, and fills RefinementParams from the report and its raw
 * files. OpenReport drives the sequence: LoadTransitions parses rows, ReduceRawFiles derives .raw
 * paths, CallUIControlOnApplicationThread locates them, and PackageTransitionsByPrecAndFile groups
 * the transitions. The resulting precursors are then reduced, checked for TMT and sorted by median
 * retention time. TransCol and EXPECTED_FILE_HEADER describe the same 22 columns in the same
 * order.
 */
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Brimerel.QUASANIX.Common.SignalProcessing;
using Brimerel.QUASANIX.PRMBuilder.Common;
using Accord.Math;
using Accord.Statistics;
using System.Text;


namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public static class Report
    {

        /// <summary>
        /// Each value is the zero-based index of a field in a report row and matches the entry at
        /// the same position in EXPECTED_FILE_HEADER. Changing one without the other makes
        /// LoadTransitions read the wrong cells, even though the header check still passes.
        /// </summary>
        public enum TransCol
        {
            FileName,
            CompoundName,
            MoleculeModeName,
            PrecursorMz,
            PrecursorZ,
            IsotopeLabelType,
            MoleculeList,
            ProductMz,
            FragmentIon, // this is the transition but Skyline uses the term "Fragment ion" in its CSV
            ProductZ,
            RetentionTimeMin,
            Area,
            Height,
            Background,
            ShapeCorr,
            RawTimesMin,
            RawIntensities,
            FWHMSec,
            FAIMSCV,
            MoleculeListLocator, // protein accession
            MoleculeLocator, // peptide modified sequence again
            TransitionLocator
        };

        /// <summary>
        /// Builds the column-count error, listing each expected column on its own tab-indented
        /// line.
        /// </summary>
        private static string GetHeaderErrorStr(int actual_length)
        {
            string expected_header = string.Format("Expected {0} Header Columns, Got {1}",
                EXPECTED_FILE_HEADER.Length, actual_length);

            foreach (var header_item in EXPECTED_FILE_HEADER)
            {
                expected_header += "\n\t";
                expected_header += header_item;
            }
            return expected_header;
        }

        private static string[] EXPECTED_FILE_HEADER =
        {
            "FileName",  // 0
            "PeptideModifiedSequence",
            "Molecule",
            "PrecursorMz",
            "PrecursorCharge",
            "IsotopeLabelType",
            "MoleculeList",
            "ProductMz",
            "FragmentIon",
            "ProductCharge",
            "RetentionTime", // 10
            "Area",
            "Height",
            "Background",
            "ShapeCorrelation",
            "RawTimes",
            "RawIntensities",
            "Fwhm",
            "LibraryIonMobilityValue",
            "MoleculeListLocator",
            "PrecursorLocator",
            "TransitionLocator",
        };

        /// <summary>
        /// Requires exactly as many columns as EXPECTED_FILE_HEADER and, after spaces are removed,
        /// an exact case-sensitive match at each position. So "Peptide Modified Sequence" passes
        /// but "peptidemodifiedsequence" fails. The position in the error message is one-based.
        /// </summary>
        public static void CheckForExpectedHeader(string[] header_items)
        {
            if (header_items.Length != EXPECTED_FILE_HEADER.Length)
            {
                throw new System.ApplicationException(GetHeaderErrorStr(header_items.Length));
            }

            for (int i = 0; i < header_items.Length; ++i)
            {
                var header_item = header_items[i].Replace(" ", "");
                if (header_item != EXPECTED_FILE_HEADER[i])
                {
                    throw new System.ApplicationException(string.Format("Header[{0}] = {1}, expected {2}",
                        i + 1, header_item, EXPECTED_FILE_HEADER[i]));
                }
            }
        }

        /// <summary>
        /// Sentinel for a missing or unreadable ion mobility cell; CreatePrecursorName leaves the
        /// CV out of the name when it sees this value.
        /// </summary>
        public const double INVALID_FAIMS_CV = double.MaxValue;
        public static double GetFAIMSCV(string cell)
        {
            double cv = INVALID_FAIMS_CV;
            // TryParse sets cv to 0 on failure, so the sentinel must be restored here; otherwise a
            // blank cell would read as a CV of 0.
            if (!double.TryParse(cell, out cv))
            {
                cv = INVALID_FAIMS_CV;
            }
            return cv;
        }

        /// <summary>
        /// This is a case-sensitive substring test, so any fragment name containing "TMT" anywhere
        /// is excluded.
        /// </summary>
        public static bool IsTMTReporterFragment(string fragment_name)
        {
            // There are TMT only transitions that come from the tail of TMT labeled peptides - exclude them
            return fragment_name.Contains("TMT");
        }
        
        /// <summary>
        /// An empty cell or "#N/A" gives default_value. Any other non-numeric text makes
        /// double.Parse throw, and LoadTransitions turns that into its parse error.
        /// </summary>
        private static double GetDoubleHandleNA(string str, double default_value = 0.0)
        {
            if (str == "#N/A" || str.Length == 0)
            {
                return default_value;
            }
            return double.Parse(str);
        }

        private static System.Collections.Generic.Dictionary<char, string> MODS_TO_CHANGE =
            new System.Collections.Generic.Dictionary<char, string>()
            {
                { 'R', "{+10}"},
                { 'K', "{+8}"},
            };

        // Some proteins need special amino acid mods than Kk and Rr
        public static HashSet<string> STANDARD_PROTS = new HashSet<string>() { "PRTC", "Pierce standards" };

        /// <summary>
        /// Turns each data row into a Transition, skipping blank rows, rows without a file name and
        /// TMT reporter fragments. The file is read twice: once to count lines for progress, then
        /// to parse. Cancelling stops the loop and returns the rows read so far. document_mode ends
        /// up reflecting the last row that reached the mode test, and stays Protein when no row
        /// does.
        /// </summary>
        public static List<Transition> LoadTransitions(string file_name, ProgressReporter progress_reporter, out DocumentMode document_mode)
        {
            List<Transition> transitions = new List<Transition>();
            string[] items = new string[0];
            document_mode = DocumentMode.Protein;
            try
            {
                string extension = Path.GetExtension(file_name);
                // The comparison is case-sensitive, so ".CSV" is rejected too; the exception is
                // caught below and rewrapped like any parse error.
                if (extension != ".csv")
                {
                    throw new ApplicationException(
                        string.Format("Expecting .csv Extention for fast parsing of chromatogram data, not {0}", extension));
                }

                // The count includes the header row. At the first data row of a 101-line file,
                // progress is 1 / 101 * 100, about 0.99, which is reported as 0.
                double num_file_lines = File.ReadLines(file_name).Count();

                using (var parser = new TextFieldParser(file_name))
                {
                    parser.TextFieldType = FieldType.Delimited;
                    parser.SetDelimiters(",");
                    CheckForExpectedHeader(parser.ReadFields()); //Skip the header

                    TMTTransitionChecker tt_checker = null;
                    string last_compound = string.Empty;

                    int file_line_number = 1;
                    while (!parser.EndOfData)
                    {
                        double pct_progress = file_line_number / num_file_lines * 100;
                        progress_reporter.SetProgressAmount((int)pct_progress);
                        if (progress_reporter.IsCanceled) break;
                        file_line_number++;

                        items = parser.ReadFields();
                        if (items.Length == 0) { continue; } // Empty line that isn't caught by EndOfData

                        // Just in case there's a trailing empty line
                        string file_name_str = items[(int)TransCol.FileName];
                        if (string.IsNullOrEmpty(file_name_str)) continue;

                        string compound_name = items[(int)TransCol.CompoundName];
                        string molecule_name = items[(int)TransCol.MoleculeModeName];
                        // An empty PeptideModifiedSequence cell marks a small-molecule row, whose
                        // key then comes from the Molecule column.
                        document_mode = string.IsNullOrEmpty(compound_name) ? DocumentMode.Molecule : DocumentMode.Protein;
                        string peptide_key = document_mode == DocumentMode.Protein ? compound_name : molecule_name;
                        string fragment_ion = items[(int)TransCol.FragmentIon];
                        // A checker lasts only while consecutive rows share a key. A new key, or
                        // the same key seen again after a different one, gets a fresh checker.
                        if (tt_checker == null || peptide_key != last_compound)
                        {
                            tt_checker = document_mode == DocumentMode.Protein ?
                                new TMTTransitionChecker(peptide_key) : new TMTTransitionChecker();
                            last_compound = peptide_key;
                        }

                        // There are TMT only transitions that come from the tail of TMT labeled peptides - exclude them
                        if (IsTMTReporterFragment(fragment_ion))
                        {
                            continue;
                        }

                        string protein_name = items[(int)TransCol.MoleculeList];
                        string peptide_seq = UpdateStandardsMods(protein_name, peptide_key);
                        
                        // Background defaults to 1.0 when absent, while the other numeric cells
                        // default to 0.0. RawTimes and RawIntensities each arrive as one CSV field
                        // of comma-separated numbers and are split with empty pieces dropped. Fwhm
                        // is multiplied by 60, so 0.1 becomes 6.
                        var trans = new Transition(
                            file_name_str,
                            peptide_seq,
                            GetDoubleHandleNA(items[(int)TransCol.PrecursorMz]),
                            int.Parse(items[(int)TransCol.PrecursorZ]),
                            items[(int)TransCol.IsotopeLabelType],
                            protein_name,
                            GetDoubleHandleNA(items[(int)TransCol.ProductMz]),
                            fragment_ion,
                            int.Parse(items[(int)TransCol.ProductZ]),
                            GetDoubleHandleNA(items[(int)TransCol.RetentionTimeMin]),
                            GetDoubleHandleNA(items[(int)TransCol.Area]),
                            GetDoubleHandleNA(items[(int)TransCol.Height]),
                            GetDoubleHandleNA(items[(int)TransCol.Background], 1.0),
                            GetDoubleHandleNA(items[(int)TransCol.ShapeCorr]),
                            items[(int)TransCol.RawTimesMin].Trim().Split(',', StringSplitOptions.RemoveEmptyEntries).Select(x => double.Parse(x)).ToArray(),
                            items[(int)TransCol.RawIntensities].Trim().Split(',', StringSplitOptions.RemoveEmptyEntries).Select(x => double.Parse(x)).ToArray(),
                            GetDoubleHandleNA(items[(int)TransCol.FWHMSec]) * 60.0,
                            tt_checker.TransitionContainsTMT(fragment_ion), // Add TMT
                            GetFAIMSCV(items[(int)TransCol.FAIMSCV]),
                            items[(int)TransCol.MoleculeListLocator],
                            items[(int)TransCol.MoleculeLocator],
                            items[(int)TransCol.TransitionLocator]
                        );

                        transitions.Add(trans);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a header or extension mismatch, is rethrown as an
                // ApplicationException. Its text is the original message followed by each field of
                // the last row read, one per line. Before the first data row, items is empty, so
                // only the message appears.
                StringBuilder error_str = new StringBuilder(ex.Message);
                foreach (var item in items)
                {
                    error_str.AppendLine(item);
                }
                throw new ApplicationException(string.Format("Failed to parse line\n {0}", error_str.ToString()));
            }
            return transitions;
        }

        /// <summary>
        /// For the PRTC and Standards, a terminal R or K gets its heavy label mod appended
        /// </summary>
        /// <param name="protein"></param>
        /// <param name="sequence"></param>
        /// <returns></returns>
        public static string UpdateStandardsMods(string protein, string sequence)
        {
            // Only proteins named exactly as in STANDARD_PROTS are changed, and only the last
            // character is tested, so "PEPTIDEK" becomes "PEPTIDEK{+8}". After one append the
            // sequence ends in '}', so at most one suffix is added.
            if (STANDARD_PROTS.Contains(protein))
            {
                foreach (var item in MODS_TO_CHANGE)
                {
                    if (sequence[sequence.Length - 1] == item.Key)
                    {
                        sequence += item.Value;
                    }
                }
            }
            return sequence;
        }

        /// <summary>
        /// Replace the file extension with .raw so we can find the .raw file
        /// </summary>
        /// <param name="transitions"></param>
        /// <returns></returns>
        public static List<string> ReduceRawFiles(List<Transition> transitions)
        {
            // Each file name is rewritten to the same directory and base name with a .raw
            // extension, so "run1.csv" and "run1.mzML" in one folder collapse into one "run1.raw".
            // The returned order is not tied to the order of the transitions.
            var dedup_raw_files = new HashSet<string>();
            foreach (var trans in transitions)
            {
                string path = Path.GetDirectoryName(trans.FileName);
                string file_name = Path.GetFileNameWithoutExtension(trans.FileName);
                dedup_raw_files.Add(Path.Combine(path, file_name + ".raw"));
            }
            return dedup_raw_files.ToList();
        }

        /// <summary>
        /// Joins name, charge and label type with underscores, and appends the CV to two decimals
        /// when it is valid. ("PEPTIDEK", 2, -45, Light) gives "PEPTIDEK_2_Light_-45.00"; with
        /// INVALID_FAIMS_CV it gives "PEPTIDEK_2_Light".
        /// </summary>
        public static string CreatePrecursorName(string name, int charge, double cv, IsotopeLabelType isotope_label_type)
        {
            if (cv < INVALID_FAIMS_CV)
            {
                return $"{name}_{charge}_{isotope_label_type.ToString()}_{cv:F2}";
            }
            return $"{name}_{charge}_{isotope_label_type.ToString()}";
        }

        /// <summary>
        /// Groups transitions by precursor name, then by file name. Each Precursor is created from
        /// the first transition seen for its pair, so its m/z is that transition's PrecursorMz.
        /// </summary>
        public static Dictionary<string, Dictionary<string, Precursor>> PackageTransitionsByPrecAndFile(List<Transition> transitions)
        {
            var prec_file_trans = new Dictionary<string, Dictionary<string, Precursor>>();
            foreach (var trans in transitions)
            {
                var file_name = trans.FileName;
                var prec_name = CreatePrecursorName(trans.CompoundName, trans.PrecursorZ, 
                    trans.FAIMSCV, trans.IsotopeLabelType);
                
                if (!prec_file_trans.ContainsKey(prec_name))
                {
                    prec_file_trans.Add(prec_name, new Dictionary<string, Precursor>());
                }
                if (!prec_file_trans[prec_name].ContainsKey(file_name))
                {
                    prec_file_trans[prec_name].Add(file_name, 
                        new Precursor(trans.CompoundName, trans.PrecursorMz, trans.PrecursorZ, trans.FAIMSCV, trans.IsotopeLabelType));
                }
                // AddTransition can ignore a transition, such as one without raw intensities,
                // which may leave a Precursor with none. The second pass drops such precursors and
                // any name left without files.
                prec_file_trans[prec_name][file_name].AddTransition(trans);                
            }

            // Filter out empty dictionaries
            var cleaned_prec_file_trans = new Dictionary<string, Dictionary<string, Precursor>>();
            foreach (var prec_key in prec_file_trans.Keys)
            {
                foreach (var file_key in prec_file_trans[prec_key].Keys)
                {
                    var precursor = prec_file_trans[prec_key][file_key];
                    if (precursor.Transitions.Count <= 0) continue;
                    if (!cleaned_prec_file_trans.ContainsKey(prec_key))
                    {
                        cleaned_prec_file_trans.Add(prec_key, new Dictionary<string, Precursor>());
                    }
                    cleaned_prec_file_trans[prec_key].Add(file_key, precursor);
                }
            }
            return cleaned_prec_file_trans;
        }

        /// <summary>
        /// Package the precursors by their unique name, keeping the first precursor for each name
        /// </summary>
        /// <param name="precursors"></param>
        /// <returns></returns>
        public static Dictionary<string, Precursor> PackagePrecursorsByName(List<Precursor> precursors)
        {
            // A precursor whose UniqueName is already present is ignored, so list order decides
            // which one is kept.
            var packaged_DIA_precursors = new Dictionary<string,Precursor>();
            foreach (var precursor in precursors)
            {
                if (!packaged_DIA_precursors.ContainsKey(precursor.UniqueName))
                {
                    packaged_DIA_precursors.Add(precursor.UniqueName, precursor);
                    continue;
                }
            }
            return packaged_DIA_precursors;
        }

        public static void CheckForTMTMods(List<Precursor> precursors, RefinementParams refinement_params)
        {
            // Only the first precursor's transitions are examined, and the first one with HasTMT
            // sets the mod type. An empty list makes precursors[0] throw, so at least one
            // precursor is required.
            Precursor first_precursor = precursors[0];
            bool has_tmt = false;
            ModificationUtils.ModType mod_type = ModificationUtils.ModType.Unknown;
            foreach (var transition in first_precursor.Transitions)
            {
                if (transition.HasTMT)
                {
                    has_tmt = true;
                    mod_type = transition.TMTModType;
                    break;
                }
                
            }
            refinement_params.HasTMTMods.Value = has_tmt;
            refinement_params.TMTModType = mod_type;
        }

        public static List<Precursor> OpenReport(string report_file_name, RefinementParams refinement_params, ProgressReporter progress_reporter)
        {
            // Any exception in this sequence is shown in a message box, and an empty list is
            // returned, just as on cancellation.
            try
            {
                progress_reporter.SetProgressTextMessage("Loading Skyline Report");
                var transitions = LoadTransitions(report_file_name, progress_reporter, out DocumentMode document_mode);
                var raw_files_from_report = ReduceRawFiles(transitions);
                if (raw_files_from_report.Count == 0)
                {
                    throw new ApplicationException("The Skyline report should have raw file names in it");
                }

                // A cancel during LoadTransitions leaves a partial list, so work stops here before
                // the raw files are located.
                if (progress_reporter.IsCanceled) return new List<Precursor>();

                // The report path and the Skyline document name are offered as places to look for
                // the raw files.
                var raw_files_with_found_locations = CallUIControlOnApplicationThread(raw_files_from_report, new List<string>() { report_file_name, refinement_params.SkylineDocName });
                if (raw_files_with_found_locations.Count == 0)
                {
                    throw new ApplicationException("Couldn't find all the report .raw files");
                }

                var packaged_transitions = PackageTransitionsByPrecAndFile(transitions);

                // AlignmentInfo below reads the ordered list from RefinementParams, so this
                // assignment has to come first.
                refinement_params.RawFiles.Files = FindRawFiles.OrderFilesByDescendingDate(raw_files_with_found_locations);
                var rt_params = AlignmentManagement.LoadRTAlignParametersFromFile(refinement_params);
                var alignment_info = new Export.AlignmentInfo(refinement_params.RawFiles.Files, rt_params, 
                    progress_reporter);
                refinement_params.EndTimeMin = alignment_info.EndTimeMin;
                refinement_params.HasRepeatedScans = alignment_info.HasAlignmentScans;
                refinement_params.IsGPF = alignment_info.IsGPF;
                refinement_params.HasMS3Scans = alignment_info.HasMS3Scans;
                refinement_params.DocumentMode = document_mode;
                refinement_params.IsDDA.Value = transitions.Any(x => x.IsPrecursorTransition);
                refinement_params.AreAllFilesTDIA = TargetedDIA.AreAllFilesTDIA(alignment_info);
                refinement_params.CombineSmallDIAWindows.IsVisible = alignment_info.IsDIASmallWindowOnly;
                var precursor_list = Metrics.ReducePrecursorsToBestPerPrecCharge(packaged_transitions, refinement_params);
                CheckForTMTMods(precursor_list, refinement_params);
                return precursor_list.OrderBy(x => x.MedianRTMin).ToList();
                
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
            return new List<Precursor>();
        }

        /// <summary>
        /// Locates the report's raw files on the application thread, since this may
        /// show a dialog to the user
        /// </summary>
        /// <param name="raw_files_from_report"></param>
        /// <param name="obvious_locations_to_try"></param>
        public static List<string> CallUIControlOnApplicationThread(List<string> raw_files_from_report,
            List<string> obvious_locations_to_try)
        {
            var validated_raw_files = new List<string>();
            // Dispatcher.Invoke waits until the delegate finishes on the application thread, so
            // validated_raw_files holds the result when it is returned; Application.Current must
            // exist.
            System.Windows.Application.Current.Dispatcher.Invoke(
                new System.Action(() =>
                {
                    validated_raw_files = FindRawFiles.GetRawFileLocationsWithPossibleDialog(raw_files_from_report, obvious_locations_to_try);
                }));
            return validated_raw_files;
        }

    }
}
