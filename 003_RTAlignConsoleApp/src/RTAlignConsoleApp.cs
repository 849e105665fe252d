/*
 * Turns command-line verbs into processing runs for retention-time alignment. CommandLineParser
 * maps the verb to one of the option classes. The raw, dir and input verbs differ only in how they
 * gather control files: an explicit list, every .raw file in a folder, or the lines of a text
 * file. All three then pass through CheckArguments, which fills defaults, range-checks every value
 * and builds an AlignmentOptions. ProcessFiles then picks control creation or simulation. The opt,
 * convert and simulate verbs go straight to their own handlers, and Main turns any exception into
 * its message and exit code 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommandLine;
using CommandLine.Text;
using RetentionTimeAlignment;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace RTAlignConsoleApp
{
    /// <summary>
    /// Base for the raw, dir and input verbs. Each list option takes several values split on ';',
    /// for example "-d 1.0005;0.250125" gives two bin sizes. CheckArguments replaces an empty list
    /// with a single default.
    /// </summary>
    public class Options 
    {
        /// <summary>
        /// An empty list becomes 0.250125, and every value must be greater than 0.
        /// </summary>
        [Option ('d', "deltaMZ", Separator =';', HelpText="Spectra bin size", Required=false)]
        public IEnumerable<double> DeltaMZ { get; set; }
        /// <summary>
        /// An empty list becomes 15, and every value must be greater than 0.
        /// </summary>
        [Option ('t', "testChunkSize", Separator =  ';', HelpText = "Number of spectra in each comparison", Required = false)]
        public IEnumerable<int> TestChunkSize { get; set; }
        /// <summary>
        /// An empty list becomes 9, and every value must be 0 or more.
        /// </summary>
        [Option('l', "haarCompressionLevel", Separator = ';', HelpText = "Haar compression level, 0 is off", Required = false)]
        public IEnumerable<int> HaarCompression { get; set; }
        /// <summary>
        /// An empty list becomes 0, and each value must lie in 0 to 2.
        /// </summary>
        [Option('h', "haarType", Separator = ';', HelpText = "0: Details-Only 1: Averages Only 2: Both", Required = false)]
        public IEnumerable<int> HaarType { get; set; }
        /// <summary>
        /// An empty list becomes 0, and every value must be 0 or more.
        /// </summary>
        [Option('p', "periodSec", Separator = ';', HelpText = "Period at which to interpolate spectra, 0 sets to average period", Required = false)]
        public IEnumerable<double> PeriodSec { get; set; }
        /// <summary>
        /// An empty list becomes 1. Each value must lie in 0 to 3, and every listed value must be 2
        /// exactly when selected filters are given.
        /// </summary>
        [Option('e', "extractionType", Required = false, Separator = ';', HelpText = "0: MS1-Only, 1: DIA, 2: Selected Scan Filters, 3: All Scans")]
        public IEnumerable<int> ExtractionType { get; set; }
        /// <summary>
        /// Each entry is trimmed. A non-empty list demands that every extraction type is 2.
        /// </summary>
        [Option('r', "selectedFilters", Required = false, Separator = ';', HelpText = "One or more scan filters with ';' delimiting to be used for control scans.  Must be used with extractionType 2")]
        public IEnumerable<string> SelectedFilters { get; set; }
        /// <summary>
        /// Any entry here switches the run to PerformSimulation. These files must share the control
        /// files' extension.
        /// </summary>
        [Option('o', "otherFiles", Required = false, Separator = ';', HelpText = "Other files to use for running simulations against the control")]
        public IEnumerable<string> OtherFiles { get; set; }
        /// <summary>
        /// An empty list becomes 0, and negative sizes are rejected.
        /// </summary>
        [Option('b', "backgroundSubtract", Separator = ';', HelpText = "Size of background subtraction buffer", Required = false)]
        public IEnumerable<int> BackgroundSubtractSize { get; set; }
        /// <summary>
        /// An empty list becomes 0. No range check is applied to these values.
        /// </summary>
        [Option('k', "backgroundSkip", Separator = ';', HelpText = "How many of the most recent XC's to skip for background subtraction", Required = false)]
        public IEnumerable<int> BackgroundSkipSize { get; set; }
        /// <summary>
        /// The -1.0 default and any given value pass through to AlignmentOptions unchecked.
        /// </summary>
        [Option('a', "minimumStartTimeMin", Required = false, Default = -1.0, HelpText = "Earliest time at which to start making estimates")]
        public double MinimumStartTimeMin { get; set; }
        [Option('z', "maximumStartTimeMin", Required = false, Default = -1.0, HelpText = "Last time at which to start making estimates")]
        public double MaximumStartTimeMin { get; set; }
        /// <summary>
        /// Passed through unchecked, like the start-time bounds.
        /// </summary>
        [Option('m', "minimumIsolationWidth", Required = false, Default = -1.0, HelpText = "Exclude scans with isolation widths < this value")]
        public double MinimumIsolationWidth { get; set; }
        /// <summary>
        /// A value above 0 makes a control build call CreateCombinedControlFile instead of
        /// CreateControlFile. Simulation runs ignore it.
        /// </summary>
        [Option('c', "computeIntraFractionShift", Required = false, Default = 0, HelpText = "Compute a intra-fraction shift file that allows to adjust rt's of molecules relative to first file")]
        public int ComputeIntraFractionShift { get; set; }
        /// <summary>
        /// CheckArguments rejects a value of 0 or less.
        /// </summary>
        [Option('y', "methodTimeMin", Required = false, Default = 60.0, HelpText = "The method maximum time.  Used to create a bounds on the maximum reasonable time shift")]
        public double MethodTimeMin { get; set; }
    }

    /// <summary>
    /// Stands apart from Options and CheckArguments. Its checks live in
    /// RunOptimizationAndReturnExitCode.
    /// </summary>
    [Verb("opt", HelpText = "Optimize the scans used for processing")]
    public class OptimizationOptions
    {
        [Option('f', "file", Required = true, HelpText = "Specify a .rtbin file for processing")]
        public string File { get; set; }

        /// <summary>
        /// Must lie in (0, 1]. It is cast to float before it is handed to
        /// OptimizeControlData.Optimize.
        /// </summary>
        [Option('t', "threshold", Required = false, Default =.75, HelpText = "The importance threshold in (0, 1] that determines how many scans get included")]
        public double ImportanceThreshold { get; set; }

        public static IEnumerable<Example> Examples
        {
            get
            {
                yield return new Example("Typical", new OptimizationOptions()
                    { File = "control_data_file.rtbin", ImportanceThreshold = .75 });
            }
        }
    }

    /// <summary>
    /// Each ';'-separated entry is trimmed and must name an existing .raw or .rtbin file. The first
    /// entry sets the extension that all the others must match.
    /// </summary>
    [Verb("raw", HelpText = "Specify one .raw file for processing, and its processing options")]
    public class RawFileOptions : Options
    {
        [Option('f', "file", Required = true, Separator=';', HelpText="Path to one or more .raw files delimited with ';'that have MS1 spectra")]
        public IEnumerable<string> Files { get; set; }

        /// <summary>
        /// The alias is the program name shown in front of these examples in the help text.
        /// </summary>
        [Usage(ApplicationAlias = "DataSystemRTAlignment")]
        public static IEnumerable<Example> Examples
        {
            get
            {
                yield return new Example("DeltaMZ", new RawFileOptions()
                {
                    Files = new string[] { "180827_rtalign_gradA_45min_1.raw", "180827_rtalign_gradA_45min_2.raw" },
                    DeltaMZ = new double[] { 1.0005 },
                });
                yield return new Example("All parameters", new RawFileOptions()
                {
                    Files = new string[] { "180827_rtalign_gradA_45min_1.raw", "180827_rtalign_gradA_45min_2.raw" },
                    DeltaMZ = new double[] { 0.250125 },
                    TestChunkSize = new int[] { 15 },
                    HaarCompression = new int[] { 9 },
                });
            }
        }
    }

    /// <summary>
    /// Control files are every *.raw file directly inside the folder. Other files still come from
    /// -o.
    /// </summary>
    [Verb("dir", HelpText = "Specify one directory with .raw files, and their processing options")]
    public class DirectoryOptions : Options
    {
        [Option('f', "directory", Required = true, HelpText = "Path to a directory that have raw files")]
        public string Directory { get; set; }

        [Usage(ApplicationAlias = "DataSystemRTAlignment")]
        public static IEnumerable<Example> Examples
        {
            get
            {
                yield return new Example("DeltaMZ", new DirectoryOptions()
                {
                    Directory = "E:/Proteomics/Thorium/",
                    DeltaMZ = new double[] { 1.0005 },
                });
                yield return new Example("All parameters", new DirectoryOptions()
                {
                    Directory = "E:/Proteomics/Thorium/",
                    DeltaMZ = new double[] { 0.250125 },
                    TestChunkSize = new int[] { 15 },
                    HaarCompression = new int[] { 9 },
                });
            }
        }
    }

    /// <summary>
    /// In the text file, a non-blank line starting with '-' is an option line and any other
    /// non-blank line is a control file path. ValidateInputOptions describes how option lines are
    /// read.
    /// </summary>
    [Verb("input", HelpText = "Specify a .txt file that contains a list of .raw files to process (one file per line), and their processing options")]
    public class InputOptions : Options
    {
        [Option('f', "file", Required = true, HelpText = "Path to a .txt file with .raw files and their processing options")]
        public string File { get; set; }

        [Usage(ApplicationAlias = "DataSystemRTAlignment")]
        public static IEnumerable<Example> Examples
        {
            get
            {
                yield return new Example("Specify Delta m/z", new InputOptions()
                {
                    File = "E:/Proteomics/Thorium/alignment_options.txt",
                    DeltaMZ = new double[] { 1.0005 },
                });
                yield return new Example("All parameters", new InputOptions()
                {
                    File = "E:/Proteomics/Thorium/alignment_options.txt",
                    DeltaMZ = new double[] { 0.250125 },
                    TestChunkSize = new int[] { 15 },
                    HaarCompression = new int[] { 9 },
                });
            }
        }
    }

    public class CommandLine
    {
        /// <summary>
        /// Existing comments cover the branches. ProcessingType here was set by CheckArguments from
        /// whether any other files were given.
        /// </summary>
        public static int ProcessFiles(AlignmentOptions options)
        {
            // Intra-fraction shift output applies only to control builds; in a simulation run it
            // is ignored. A failed run gives exit code 1.
            bool succeeded;
            if (options.ProcessingType == ProcessingType.CreateControlData)
            {
                if (options.ComputeIntraFractionShift > 0)
                {
                    succeeded = Processing.CreateCombinedControlFile(options);
                }
                else
                {
                    succeeded = Processing.CreateControlFile(options);
                }
            }
            else
            {
                succeeded = Processing.PerformSimulation(options);
            }
            return succeeded ? 0 : 1;
        }

        /// <summary>
        /// Returns the trimmed paths in input order. The first invalid path throws and stops the
        /// loop, so nothing is returned in part.
        /// </summary>
        public static List<string> ValidateRawFilePaths(IEnumerable<string> fileNames)
        {
            List<string> retValue = new List<string>();
            foreach (string file in fileNames)
            {
                retValue.Add(ValidateRawFilePath(file));
            }

            return retValue;
        }

        public static string ValidateRawFilePath(string rawFilePath)
        {
            // Trimming comes before the existence check, so entries padded by ';' splits or by
            // text-file lines still resolve.
            rawFilePath = rawFilePath.TrimStart().TrimEnd();
            if (File.Exists(rawFilePath) == false)
            {
                throw new ArgumentException($"Invalid file {rawFilePath}");
            }

            string extension = Path.GetExtension(rawFilePath);

            if (extension == null)
            {
                throw new ArgumentException($"File name has no extension {rawFilePath}");
            }

            // ".raw" is compared ignoring case but ".rtbin" exactly, so "a.RAW" passes while
            // "a.RTBIN" is rejected.
            if (!extension.Equals(".raw", StringComparison.OrdinalIgnoreCase) && !extension.Equals(".rtbin"))
            {
                throw new ArgumentException($"Extension {extension} should be .raw or .rtbin");
            }

            return rawFilePath;
        }

        /// <summary>
        /// Sole gate between the three file-gathering verbs and AlignmentOptions. For each list
        /// option an empty list becomes a single default, every value is range-checked, and the
        /// first bad value throws ArgumentException. Nothing is built until all checks pass.
        /// </summary>
        public static AlignmentOptions CheckArguments(IEnumerable<string> fileNames, IEnumerable<double> deltaMZ, IEnumerable<int> testChunkSize, IEnumerable<int> haarCompression, IEnumerable<int> haarType, 
            IEnumerable<double> periodSec, IEnumerable<int> extractionType, IEnumerable<string> selectedFilters, IEnumerable<string> otherFiles, IEnumerable<int> backgroundSubtractSize,
            IEnumerable<int> backgroundSkipSize, double minimum_start_time_min, double maximum_start_time_min, double minimum_isolation_width, int compute_intrafraction_shifts,
            double method_time_min)
        {
            // Validation also turns the sequence into a List. For the dir verb this means the lazy
            // directory listing is not walked again by First, Any and ToArray below.
            fileNames = ValidateRawFilePaths(fileNames);
            otherFiles = ValidateRawFilePaths(otherFiles);

            // First() throws on an empty control list. The extension comparison ignores case, like
            // ValidateRawFilePath, so ".RAW" and ".raw" count as one format.
            string extension = Path.GetExtension(fileNames.First());
            if (fileNames.Any(x => !Path.GetExtension(x).Equals(extension, StringComparison.OrdinalIgnoreCase)) ||
                otherFiles.Any(x => !Path.GetExtension(x).Equals(extension, StringComparison.OrdinalIgnoreCase)))
            {
                throw new System.ApplicationException($"All file names should have the same .rtbin or .raw extension");
            }

            // Defaults go in before the range loops, so a default value is also checked.
            if (deltaMZ.Count() == 0)
            {
                deltaMZ = new double[] { 0.250125 };
            }

            foreach (double delta in deltaMZ)
            {
                if (delta <= 0)
                {
                    throw new ArgumentException("deltaMZ mz tolerance must be > 0");
                }

            }

            if (testChunkSize.Count() == 0)
            {
                testChunkSize = new int[] { 15 };
            }

            foreach (int size in testChunkSize)
            {
                if (size <= 0)
                {
                    throw new ArgumentException("Test chunk size must be > 0");
                }
            }

            if (haarCompression.Count() == 0)
            {
                haarCompression = new int[] { 9 };
            }

            foreach (int level in haarCompression)
            {
                if (level < 0)
                {
                    throw new ArgumentException("Haar level must be >= 0");
                }
            }

            if (haarType.Count() == 0)
            {
                haarType = new int[] { 0 };
            }

            foreach (int type in haarType)
            {
                if (type < 0 || type > 2)
                {
                    throw new ArgumentException("Valid Haar types are 0, 1, or 2");
                }
            }

            if (periodSec.Count() == 0)
            {
                periodSec = new double[] { 0 };
            }

            foreach (double period in periodSec)
            {
                if (period < 0)
                {
                    throw new ArgumentException($"Period must be >= 0.0");
                }
            }

            // Filters are trimmed before the count checks below, so an entry of only spaces still
            // counts as a filter.
            List<string> filters = new List<string>();
            foreach (string f in selectedFilters)
            {
                filters.Add(f.Trim());
            }

            selectedFilters = filters;

            if (extractionType.Count() == 0)
            {
                extractionType = new int[] { 1 };
            }

            // Every listed extraction type is tested against the filters. "-e 1;2 -r F" fails
            // because 1 is not 2, and "-e 2" with no filters fails.
            foreach(int e in extractionType)
            {
                if (e < 0 || e > 3)
                {
                    throw new ArgumentException("Valid Extraction types are 0, 1, 2, or 3");
                }

                if (selectedFilters.Count() > 0 && e != 2)
                {
                    throw new ArgumentException("ExtractionType must be 2 to utilize selected filters");
                }

                if (selectedFilters.Count() == 0 && e == 2)
                {
                    throw new ArgumentException("There must be at least 1 selected filter for this extraction type");
                }
            }

            if (backgroundSubtractSize.Count() == 0)
            {
                backgroundSubtractSize = new List<int> { 0 };
            }

            // Skip sizes get a default but, unlike subtract sizes, no range check.
            if (backgroundSkipSize.Count() == 0)
            {
                backgroundSkipSize = new List<int> { 0 };
            }

            foreach (int size in backgroundSubtractSize)
            {
                if (size < 0)
                {
                    throw new ArgumentException("Size of background subtraction buffer should be 0 for Off, or > 0 for On");
                }
            }

            if (method_time_min <= 0.0)
            {
                throw new ArgumentException("Method Time must be > 0");
            }

            // One or more other files select simulation against the controls; none selects
            // building control data. For example, two control files with no -o produce
            // CreateControlData.
            return new AlignmentOptions
            {
                ControlFiles = fileNames.ToArray(),
                OtherFiles = otherFiles.ToArray(),
                ProcessingType = otherFiles.Count() > 0 ? ProcessingType.PerformSimulation : ProcessingType.CreateControlData,
                DeltaMZ = deltaMZ.ToArray(),
                TestChunkSize = testChunkSize.ToArray(),
                HaarCompression = haarCompression.ToArray(),
                HaarType = haarType.ToArray(),
                PeriodSec = periodSec.ToArray(),
                ExtractionType = extractionType.ToArray(),
                SelectedFilters = selectedFilters,
                BackgroundSubtractSize = backgroundSubtractSize.ToArray(),
                BackgroundSkipSize = backgroundSkipSize.ToArray(),
                MinimumStartTimeMin = minimum_start_time_min,
                MaximumStartTimeMin = maximum_start_time_min,
                MinimumIsolationWidth = minimum_isolation_width,
                ComputeIntraFractionShift = compute_intrafraction_shifts,
                MethodTimeMin = method_time_min
            };
        }

        /// <summary>
        /// Only field mapping. All checks happen in CheckArguments.
        /// </summary>
        public static AlignmentOptions ValidateRawOptions(RawFileOptions opts)
        {
            return CheckArguments(opts.Files, opts.DeltaMZ, opts.TestChunkSize, opts.HaarCompression, opts.HaarType,
                opts.PeriodSec, opts.ExtractionType, opts.SelectedFilters, opts.OtherFiles, opts.BackgroundSubtractSize, opts.BackgroundSkipSize, opts.MinimumStartTimeMin,
                opts.MaximumStartTimeMin, opts.MinimumIsolationWidth, opts.ComputeIntraFractionShift, opts.MethodTimeMin);
        }

        /// <summary>
        /// Returns 0 once Optimize returns. Every validation failure throws, and Main reports it as
        /// exit code 1.
        /// </summary>
        public static int RunOptimizationAndReturnExitCode(OptimizationOptions opts)
        {
            if (!File.Exists(opts.File))
            {
                throw new ApplicationException($"File {opts.File} does not exist");
            }

            // Unlike ValidateRawFilePath, this comparison is case-sensitive and the path is not
            // trimmed.
            if (Path.GetExtension(opts.File) != ".rtbin")
            {
                throw new ApplicationException("File must have extension .rtbin");
            }

            if (opts.ImportanceThreshold <= 0 || opts.ImportanceThreshold > 1)
            {
                throw new ApplicationException($"Threshold {opts.ImportanceThreshold} is outside bounds (0, 1]");
            }

            OptimizeControlData.Optimize(opts.File, (float)opts.ImportanceThreshold);

            return 0;
        }

        /// <summary>
        /// The Test wrappers always pair 0 with the result, because validation failures surface as
        /// exceptions rather than codes.
        /// </summary>
        public static Tuple<int, AlignmentOptions> TestValidateRawOptions(RawFileOptions opts)
        {
            return new Tuple<int, AlignmentOptions>(0, ValidateRawOptions(opts));
        }

        public static int RunRawAndReturnExitCode(RawFileOptions opts)
        {
            AlignmentOptions processed_opts = ValidateRawOptions(opts);

            return ProcessFiles(processed_opts);
        }

        /// <summary>
        /// The folder path is trimmed before use. The error messages echo the path as given.
        /// </summary>
        public static AlignmentOptions ValidateDirOptions(DirectoryOptions opts)
        {
            string directory = opts.Directory.Trim();

            if (!Directory.Exists(directory))
            {
                throw new ArgumentException("Directory '" + directory + "' doesn't exist");
            }

            // Lists only the folder's top level. Count walks the listing once here, and
            // CheckArguments walks it again when validating.
            var files = Directory.EnumerateFiles(directory, "*.raw");
            if (files.Count() == 0)
            {
                throw new ArgumentException($"No rawfiles found in folder {opts.Directory}");
            }

            return CheckArguments(files, opts.DeltaMZ, opts.TestChunkSize, opts.HaarCompression, opts.HaarType,
                opts.PeriodSec, opts.ExtractionType, opts.SelectedFilters, opts.OtherFiles, opts.BackgroundSubtractSize, opts.BackgroundSkipSize, opts.MinimumStartTimeMin,
                opts.MaximumStartTimeMin, opts.MinimumIsolationWidth, opts.ComputeIntraFractionShift, opts.MethodTimeMin);
        }

        public static Tuple<int, AlignmentOptions> TestValidateDirOptions(DirectoryOptions opts)
        {
            return new Tuple<int, AlignmentOptions>(0, ValidateDirOptions(opts));
        }

        public static int RunDirectoryAndReturnExitCode(DirectoryOptions opts)
        {
            AlignmentOptions processed_opts = ValidateDirOptions(opts);

            return ProcessFiles(processed_opts);
        }

        /// <summary>
        /// Reads the text file into control files, -r filters, -o other files and other option
        /// lines. If any other option lines exist, they are re-parsed as an "input" command and the
        /// parsed values replace those in opts. Filters and other files given on the real command
        /// line are not used; only the ones in the file are.
        /// </summary>
        public static AlignmentOptions ValidateInputOptions(InputOptions opts)
        {
            int j = 0;
            List<string> controlRawFiles = new List<string>();
            List<string> otherFiles = new List<string>();
            List<string> filters = new List<string>();
            List<string> args = new List<string>();
            string filename = opts.File.Trim();

            if (!File.Exists(filename))
            {
                throw new ArgumentException("File name " + opts.File + " doesn't exist!");
            }
            var lines = System.IO.File.ReadAllLines(filename);

            // The rebuilt argument list starts with the verb and the required -f so that
            // ParseInputOptions can accept it. Each option line is added as one argument.
            args.Add("input");
            args.Add("-f " + filename);
            // Records the base argument count, so a later count above it shows that at least one
            // plain option line was found.
            int nargs = args.Count;
            foreach (string line in lines)
            {
                // Blank lines are skipped. Only the first character is tested, so indented option
                // lines are read as control file names.
                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }
                if (line.ElementAt(0) == '-')
                {
                    // A trailing "//" comment is cut from option lines only. Control file lines
                    // are taken whole apart from trimming.
                    var sComment = line.IndexOf("//");
                    String lineTemp = line;
                    if (sComment >= 0)
                    {
                        lineTemp = line.Substring(0, sComment).TrimEnd();
                    }

                    // Positions come from the comment-stripped line, and "-r" or "-o" counts only
                    // as a word of its own, so a value such as a path QC-run.raw is not taken for it.
                    var indRF = OptionIndex(lineTemp, "-r"); // filter list
                    var indOF = OptionIndex(lineTemp, "-o"); // other files
                    // "-r" is checked before "-o", so a line holding both is read as a filter list
                    // and the "-o" text becomes part of a filter.
                    if (indRF >= 0)
                    {
                        // Skips the two characters of "-r" and splits the rest on ';'. For example
                        // "-r  A ; B" adds "A" and "B". Text before "-r" on the same line is
                        // dropped.
                        foreach (string s in lineTemp.Substring(indRF + 2).Split(';'))
                        {
                            filters.Add(s.TrimStart().TrimEnd());
                        }
                    }
                    else if (indOF >= 0)
                    {
                        // Same split as for filters. "-o x.raw;y.raw" adds two other files.
                        foreach (string s in lineTemp.Substring(indOF + 2).Split(';'))
                        {
                            otherFiles.Add(s.TrimStart().TrimEnd());
                        }
                    }
                    else
                    {
                        args.Add(lineTemp);
                    }
                }
                else
                {
                    // Any non-option line is a control file path. It is checked later by
                    // CheckArguments.
                    controlRawFiles.Add(line.TrimStart().TrimEnd());
                }

                j++;
            }

            // Without plain option lines, opts keeps the values parsed from the real command line.
            if (args.Count > nargs)
            {
                // A parser error in the rebuilt arguments gives code 1 and is turned into an
                // exception here.
                var ret = ParseInputOptions(args.ToArray());
                if (ret.Item1 > 0)
                {
                    throw new ArgumentException("Error in formatting of input file arguments");
                }

                InputOptions options = ret.Item2;
                // Copies every shared option, so an option the file leaves out ends up empty or at
                // its parser default. CheckArguments then applies its own defaults, not the
                // command-line value.
                opts.DeltaMZ = options.DeltaMZ;
                opts.TestChunkSize = options.TestChunkSize;
                opts.HaarCompression = options.HaarCompression;
                opts.HaarType = options.HaarType;
                opts.PeriodSec = options.PeriodSec;
                opts.ExtractionType = options.ExtractionType;
                opts.BackgroundSubtractSize = options.BackgroundSubtractSize;
                opts.BackgroundSkipSize = options.BackgroundSkipSize;
                opts.MinimumStartTimeMin = options.MinimumStartTimeMin;
                opts.MaximumStartTimeMin = options.MaximumStartTimeMin;
                opts.MinimumIsolationWidth = options.MinimumIsolationWidth;
                opts.ComputeIntraFractionShift = options.ComputeIntraFractionShift;
                opts.MethodTimeMin = options.MethodTimeMin;

            }
            // Filters and other files come only from the file's -r and -o lines.
            return CheckArguments(controlRawFiles, opts.DeltaMZ, opts.TestChunkSize, opts.HaarCompression, opts.HaarType, 
                opts.PeriodSec, opts.ExtractionType, filters, otherFiles, opts.BackgroundSubtractSize, opts.BackgroundSkipSize, opts.MinimumStartTimeMin, 
                opts.MaximumStartTimeMin, opts.MinimumIsolationWidth, opts.ComputeIntraFractionShift, opts.MethodTimeMin);
        }

        /// <summary>
        /// Position of a short option standing as a word of its own in an option line, or -1.
        /// </summary>
        static int OptionIndex(string line, string option)
        {
            // The option must be at the line start or after whitespace, and must be followed by
            // whitespace or the end. "-o a.raw" matches at 0, while "-ofile" and "QC-run.raw" do
            // not match.
            var match = System.Text.RegularExpressions.Regex.Match(line, @"(?<=^|\s)" + option + @"(?=\s|$)");
            return match.Success ? match.Index : -1;
        }

        public static Tuple<int, AlignmentOptions> TestValidateInputOptions(InputOptions opts)
        {
            return new Tuple<int, AlignmentOptions>(0, ValidateInputOptions(opts));
        }

        /// <summary>
        /// Validation throws on bad input, so ProcessFiles only ever sees a fully checked
        /// AlignmentOptions.
        /// </summary>
        public static int RunInputAndReturnExitCode(InputOptions opts)
        {
            AlignmentOptions processed_opts = ValidateInputOptions(opts);

            return ProcessFiles(processed_opts);
        }

        /// <summary>
        /// For testing purposes
        /// </summary>
        public static Tuple<int, AlignmentOptions> ParseArguments(string[] args)
        {
            // Covers only the raw, dir and input verbs. Any parse error yields code 1 with an
            // empty AlignmentOptions.
            return Parser.Default.ParseArguments<RawFileOptions, DirectoryOptions, InputOptions>(args)
                .MapResult(
                (RawFileOptions opts) => TestValidateRawOptions(opts),
                (DirectoryOptions opts) => TestValidateDirOptions(opts),
                (InputOptions opts) => TestValidateInputOptions(opts),
                errs => new Tuple<int, AlignmentOptions>(1, new AlignmentOptions())
                );
        }

        /// <summary>
        /// Used by ValidateInputOptions to read option lines from the text file. On error it
        /// returns 1 with a fresh InputOptions.
        /// </summary>
        public static Tuple<int, InputOptions> ParseInputOptions(string[] args)
        {
            return Parser.Default.ParseArguments<InputOptions>(args)
                .MapResult(
                (InputOptions opts) => new Tuple<int, InputOptions>(0, opts),
                errs => new Tuple<int, InputOptions>(1, new InputOptions())
                );
        }

        /// <summary>
        /// Dispatches each verb to its runner. CommandLineParser reports help and version requests
        /// as errors too, so they also return 1.
        /// </summary>
        public static int ParseAndRun(string[] args)
        {
            return Parser.Default.ParseArguments<RawFileOptions, DirectoryOptions, InputOptions, OptimizationOptions, ConvertOptions, RTBinSimulateOptions>(args)
                .MapResult(
                (RawFileOptions opts) => RunRawAndReturnExitCode(opts),
                (DirectoryOptions opts) => RunDirectoryAndReturnExitCode(opts),
                (InputOptions opts) => RunInputAndReturnExitCode(opts),
                (OptimizationOptions opts) => RunOptimizationAndReturnExitCode(opts),
                (ConvertOptions opts) => ConvertRTBin.Run(opts),
                (RTBinSimulateOptions opts) => RTBinSimulate.Run(opts),
                errs => 1
                );
        }

        /// <summary>
        /// Only the exception message is printed, not the stack trace. Every uncaught failure
        /// becomes exit code 1.
        /// </summary>
        private static int Main(string[] args)
        {
            try
            {
                return ParseAndRun(args);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return 1;
            }
        }
    }

    /// <summary>
    /// Options for the convert verb take single values, not ';' lists. Per the help texts, -1 keeps
    /// the file's own value. The initializers repeat the attribute defaults, so an instance built
    /// in code matches a parsed one.
    /// </summary>
    [Verb("convert", HelpText = "Convert rtbin file parameters, ex. analyzer, scan range, isolation width")]
    public class ConvertOptions
    {
        [Option('i', "input_file", Required = true, HelpText = "Specify a .raw input file")]
        public string InputFile { get; set; } = string.Empty;

        [Option('o', "output_file", Required = true, HelpText = "Specify an output .rtbin file name")]
        public string OutputFile { get; set; } = string.Empty;

        [Option('a', "analyzer", Required = false, Default = -1, HelpText = "0=ITMS, 1=FTMS, 2=Astral, default same as the file")]
        public int MassAnalyzer { get; set; } = -1;

        [Option('f', "first_mass", Required = false, Default = -1.0, HelpText = "First mass value, default same as file")]
        public double FirstMass { get; set; } = -1;

        [Option('l', "last_mass", Required = false, Default = -1.0, HelpText = "Last mass value, default same as file")]
        public double LastMass { get; set; } = -1;

        [Option('w', "isolation_width", Required = false, Default = -1.0, HelpText = "Isolation width, for combining acquisitions, default same as file")]
        public double IsolationWidth { get; set; } = -1;

        [Option('e', "activation_energy", Required = false, Default = -1.0, HelpText = "Activation energy, default same as file")]
        public double ActivationEnergy { get; set; } = -1;

        [Option('p', "period_sec", Required = false, Default = 0.0, HelpText = "Period at which to interpolate spectra, 0 sets to average period")]
        public double PeriodSec { get; set; }

        /// <summary>
        /// Nullable so that CommandLineParser takes a value: "-r false" switches rounding off.
        /// </summary>
        [Option('r', "round_to_unit_precursor_mz", Required = false, Default = true, HelpText = "Whether to round the precursor widths if spectra are being combined")]
        public bool? RoundPrecursorMz { get; set; } = true;

        /// <summary>
        /// The same default bin size that CheckArguments uses for the other verbs.
        /// </summary>
        [Option('d', "delta_mz", Required = false, Default = 0.250125, HelpText = "Spectra bin size")]
        public double DeltaMZ { get; set; } = 0.2501250;

        [Option('t', "test_chunk_size", Required = false, Default = 15, HelpText = "Number of spectra in each comparison")]
        public int TestChunkSize { get; set; } = 15;

        [Option('h', "haar_level", Required = false, Default = 9, HelpText = "Haar compression level, 0 is off")]
        public int HaarLevel { get; set; } = 9;

        [Option('x', "extraction_type", Required = false, Default = 1, HelpText = "0: MS1-Only, 1: DIA, 2: Selected Scan Filters, 3: All Scans")]
        public int ExtractionType { get; set; } = 1;

        [Option('m', "min_iso_width", Required = false, Default = -1.0, HelpText = "Exclude scans with isolation widths < this value")]
        public double MinIsoWidth { get; set; } = -1;

        public static IEnumerable<Example> Examples
        {
            get
            {
                yield return new Example("Typical", new ConvertOptions()
                    { InputFile = "control_data_file.raw", OutputFile = "converted_file.rtbin", MassAnalyzer = 0, FirstMass = 200, LastMass = 1000, IsolationWidth = 50 });
            }
        }

        /// <summary>
        /// Has no Option attribute, so the parser never sets it. It stays null unless code assigns
        /// it.
        /// </summary>
        public IProgressReporter ProgressReporter { get; set; }
    }
}
