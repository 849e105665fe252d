/*
 * Builds a Skyline command-line batch and runs it. The batch creates a .sky document from a
 * peptide search result, a FASTA file and a DIA isolation scheme, then appends raw files as a
 * replicate. Import stores the arguments and starts a BackgroundWorker whose DoWork calls Execute.
 * Execute makes paths absolute, checks the inputs, composes the batches and blocks until the
 * Skyline process exits, forwarding its output lines to the log collection on the UI dispatcher.
 * The completion handler resets the progress display, re-enables tools and opens the result
 * through the shell unless the run failed or was killed.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;
using System.IO;
using System.Collections.ObjectModel;
using System.Globalization;
using Brimerel.QUASANIX.PRMBuilder.Common;
using Brimerel.QUASANIX.PRMBuilder.AssayRefinement;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.SurveyResultsImporter
{
    public class Importer
    {
        private ProgressReporter _progress_reporter;
        private BackgroundWorker _worker;
        private SkylineRunnerArgs _skyline_args;
        private UIParameter<bool> _tools_enabled;
        /// <summary>
        /// Set by KillOpenProcess and cleared at the start of each run; it tells the completion
        /// handler not to open the output of an interrupted run.
        /// </summary>
        private bool _was_killed = false;

        /// <summary>
        /// Numbers log entries and is never reset, so numbering continues across runs.
        /// </summary>
        private int Index { get; set; }
        private ObservableCollection<LogEntry> LogEntries { get; set; }

        /// <summary>
        /// Holds the running Skyline process so that KillOpenProcess can reach it while Execute is
        /// blocked waiting for it to exit.
        /// </summary>
        private Queue<Process> _process_queue = new Queue<Process>();

        public Importer(
            ProgressDisplay progress_display,
            ObservableCollection<LogEntry> log_entries,
            UIParameter<bool> tools_enabled)
        {
            LogEntries = log_entries;
            _worker = new BackgroundWorker();
            _progress_reporter = new ProgressReporter(_worker, progress_display);
            _tools_enabled = tools_enabled;
        }
        /// <summary>
        /// Used without a log view: LogEntries stays null, so Skyline's output goes to a _log.txt
        /// file derived from the output path, and progress goes to a new ProgressDisplay.
        /// </summary>
        public Importer()
        {
            LogEntries = null;
            _worker = new BackgroundWorker();
            var progress_display = new ProgressDisplay();
            _progress_reporter = new ProgressReporter(_worker, progress_display);
            _tools_enabled = new UIParameter<bool>();
        }
        /// <summary>
        /// Each handler is detached before it is attached, so repeated runs on the same worker
        /// register it only once; a double DoWork registration would run Execute twice per run.
        /// </summary>
        private void InitializeWorkers()
        {
            _process_queue.Clear();
            _was_killed = false;
            _worker.WorkerReportsProgress = true;
            _worker.DoWork -= new DoWorkEventHandler(worker_DoWorkLoadReport);
            _worker.ProgressChanged -= new ProgressChangedEventHandler(worker_ProgressChanged);
            _worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            _worker.DoWork += new DoWorkEventHandler(worker_DoWorkLoadReport);
            _worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            _worker.WorkerSupportsCancellation = false; // Support for cancelling requires us to create & run new processes, while making sure the closed one doesn't launch the next one. Currently not supported
        }
        /// <summary>
        /// Runs synchronously and returns only after Skyline exits. Missing inputs raise
        /// ArgumentException before any process starts, and on the worker thread such an exception
        /// reaches the completion handler as e.Error.
        /// </summary>
        public void Execute(SkylineRunnerArgs args)
        {
            // The output and FASTA paths are made absolute first, so the checks and the command
            // line refer to the same files.
            SetAbsolutePaths(ref args);
            ValidateArguments(args);
            var p = new JsonFileLoader().LoadFromPath<DefaultSkylineParams>(args.DefaultParamsPath);
            var output_path = args.SkylineOutputPath.Value;

            // The first batch creates or overwrites the document with the transition, library,
            // full-scan and instrument settings, imports the FASTA and search results, groups
            // proteins and saves. Paths and values with spaces are quoted.
            var batches = new List<List<string>>();
            batches.Add(new List<string>() {
                $"--new=\"{output_path}\"",
                $"--overwrite",
                $"--tran-precursor-ion-charges={p.TransPrecursorIonCharges}",
                $"--tran-product-ion-charges={p.TransProductIonCharges}",
                $"--tran-product-ion-types={p.TransProductIonTypes}",
                $"--tran-product-start-ion=\"{p.TransProductStartIon}\"",
                $"--tran-product-end-ion=\"{p.TransProductEndIon}\"",
                $"--tran-product-clear-special-ions",
                $"--library-match-tolerance={p.LibraryMatchTolerance}",
                $"--library-pick-product-ions={p.LibraryPickProductIons}",
                $"--library-product-ions={p.LibraryProductIons}",
                $"--library-min-product-ions={p.LibraryMinProductIons}",
                $"--full-scan-precursor-isotopes={p.FullScanPrecursorIsotopes}",
                $"--tran-use-dia-window-exclusion",
                $"--full-scan-acquisition-method={p.FullScanAcquisitionMethod}",
                $"--full-scan-isolation-scheme=\"{args.DIASchemeFileName}\"",
                $"--full-scan-product-analyzer={p.FullScanProductAnalyzer}",
                $"--full-scan-product-res={p.FullScanProductRes.ToString(CultureInfo.InvariantCulture)}",
                $"--full-scan-rt-filter={p.FullScanRTFilter}",
                $"--full-scan-rt-filter-tolerance={p.FullScanRTFilterTolerance.ToString(CultureInfo.InvariantCulture)}",
                $"--instrument-min-mz={p.InstrumentMinMZ.ToString(CultureInfo.InvariantCulture)}",
                $"--instrument-max-mz={p.InstrumentMaxMZ.ToString(CultureInfo.InvariantCulture)}",
                $"--instrument-method-mz-tolerance={p.InstrumentMethodMZTolerance.ToString(CultureInfo.InvariantCulture)}",
                $"--import-fasta=\"{args.FASTAFile.FullPath}\"",
                $"--import-search-add-mods",
                $"--import-search-exclude-library-sources",
                $"--import-search-cutoff-score={p.ImportSearchCutoffScore.ToString(CultureInfo.InvariantCulture)}",
                $"--import-search-file=\"{args.PDResultFile.FullPath}\"",
                $"--associate-proteins-minimal-protein-list",
                $"--associate-proteins-remove-subsets",
                $"--associate-proteins-min-peptides=1",
                $"--associate-proteins-shared-peptides=\"{p.AssociateProteinsSharedPeptides}\"",
                $"--associate-proteins-group-proteins",
                $"--verbose-errors",
                $"--save" });

            // The second batch reopens the saved document and appends every raw file to the single
            // replicate named Chrom_Lib_Replicate.
            var remaining_batch = new List<string>()
            {
                $"--in=\"{output_path}\"",
                $"--out=\"{output_path}\"",
                // Use DIA dummy replicate as Chromatogrm Libary Source for subsequent PRM searches
                $"--import-replicate-name=\"Chrom_Lib_Replicate\"",
                $"--import-append"
            };
            // Records how many fixed arguments there are, so the count check below tells whether
            // any raw file was added. For example, 4 fixed arguments plus 2 files gives 6, which
            // is more than 4, so --save is added and the batch is kept; with no files, only the
            // first batch runs.
            int ibatch_offset = remaining_batch.Count;
            foreach (var rawFile in args.RawFileNames)
            {
                remaining_batch.Add($"--import-file=\"{rawFile}\"");
            }
            if (remaining_batch.Count > ibatch_offset)
            {
                remaining_batch.Add("--save");
                batches.Add(remaining_batch);
            }
            var commands = SkylineCommandLine.ComposeCommands(batches);

            // When a log view exists, LogFilePath is null and output arrives only through
            // OutputHandler.
            var process = SkylineCommandLine.Run(new SkylineCommandLineArgs()
            {
                BatchCommands = commands,
                BatchFilePath = Utilities.AppendToFileName(output_path, "_bat.txt"),
                LogFilePath = LogEntries is null ? Utilities.AppendToFileName(output_path, "_log.txt") : null,
                SkylineRunnerPath = args.SkylineRunnerPath.FullPath,
                OutputCallBackFunc = OutputHandler
            });

            _process_queue.Enqueue(process);
            process.WaitForExit();
            // KillOpenProcess may have emptied the queue during the wait, so the dequeue is
            // guarded.
            if (_process_queue.Count > 0)
            {
                _process_queue.Dequeue();
            }
        }

        /// <summary>
        /// Kills every queued process that is still running, sets _was_killed only if one was
        /// actually killed, and then empties the queue.
        /// </summary>
        public void KillOpenProcess()
        {
            foreach (var process in _process_queue)
            {
                if (!process.HasExited)
                {
                    process.Kill();
                    _was_killed = true;
                }
            }
            _process_queue.Clear();
        }

        /// <summary>
        /// Runs on the worker thread; any exception thrown by Execute surfaces as e.Error in
        /// worker_RunWorkerCompleted.
        /// </summary>
        private void worker_DoWorkLoadReport(object sender, DoWorkEventArgs e)
        {
            Execute(_skyline_args);
        }
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            _progress_reporter.ProgressDisplay.ProgressBar.Value = e.ProgressPercentage;
        }
        /// <summary>
        /// Runs after Execute returns or throws. It returns the display to hidden, zero and
        /// determinate, and re-enables the tools disabled in RunWorker.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _progress_reporter.ProgressDisplay.Visibility = Visibility.Hidden;
            _progress_reporter.ProgressDisplay.ProgressBar.Value = 0;
            _progress_reporter.ProgressDisplay.ProgressBar.IsIndeterminate = false;
            _progress_reporter.ProgressDisplay.ProgressText.Value = string.Empty;
            _tools_enabled.Value = true;

            var output_path = _skyline_args.SkylineOutputPath.Value;
            // A failed run is shown, and no file is opened: one at the output path is from an earlier run.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
            }
            else if (!_was_killed && File.Exists(output_path))
            {
                try
                {
                    // Opening by path goes through the shell, which relies on a program being
                    // registered for the .sky extension; without one, Start throws and the message is shown.
                    Process.Start(new ProcessStartInfo(output_path) { UseShellExecute = true });
                }
                catch (Exception)
                {
                    MessageBox.Show("Skyline has not been associtated with .sky files on this computer,\nso the output file can't be automatically opened.");
                }
            }
        }
        /// <summary>
        /// Does nothing while a run is in progress; otherwise it shows an indeterminate progress
        /// bar and disables the tools until completion.
        /// </summary>
        private void RunWorker()
        {
            if (!_worker.IsBusy)
            {
                InitializeWorkers();
                _progress_reporter.ProgressDisplay.Visibility = Visibility.Visible;
                _progress_reporter.ProgressDisplay.ProgressBar.IsIndeterminate = true;
                _tools_enabled.Value = false;
                _worker.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Index is post-incremented, so the first entry is numbered 0, the next 1, and so on.
        /// </summary>
        private LogEntry GetLog(string message)
        {
            return new LogEntry()
            {
                Index = Index++,
                DateTime = DateTime.Now,
                Message = message
            };
        }
        /// <summary>
        /// Called on the process's output thread. Dispatcher.Invoke moves the add onto the UI
        /// thread, where a bound ObservableCollection must be changed. Lines are dropped when there
        /// is no log view or no running application.
        /// </summary>
        private void OutputHandler(object sendingProcess, DataReceivedEventArgs outLine)
        {
            if (LogEntries != null)
            {
                Application current = Application.Current;
                if (current != null && current.Dispatcher != null)
                {
                    current.Dispatcher.Invoke(delegate
                    {
                        LogEntries.Add(GetLog(outLine.Data));
                    });
                }
            }
        }
        /// <summary>
        /// File.Exists returns false for null or empty paths as well, so those throw too.
        /// </summary>
        public void CheckPath(string path)
        {
            if (!File.Exists(path))
            {
                throw new ArgumentException($"File {path} does not exist or is inaccessible");
            }
        }

        /// <summary>
        /// Checks the four input files in order, and the first missing one throws. The output path
        /// and the raw files are not checked here.
        /// </summary>
        public void ValidateArguments(SkylineRunnerArgs args)
        {
            CheckPath(args.DefaultParamsPath);
            CheckPath(args.SkylineRunnerPath.FullPath);
            CheckPath(args.PDResultFile.FullPath);
            CheckPath(args.FASTAFile.FullPath);
        }
        /// <summary>
        /// Forces a .sky extension and makes the path absolute, writing the result back into
        /// SkylineOutputPath. For example, "out\run.txt" becomes "&lt;current
        /// directory&gt;\out\run.sky".
        /// </summary>
        public void SetAbsolutePaths(ref SkylineRunnerArgs args)
        {
            var output_name = Path.GetFileNameWithoutExtension(args.SkylineOutputPath.Value);
            var output_path = Path.Combine(Path.GetDirectoryName(args.SkylineOutputPath.Value), output_name + ".sky");
            args.SkylineOutputPath.Value = Path.GetFullPath(output_path);
            args.FASTAFile.SetPath(Path.GetFullPath(args.FASTAFile.FullPath));
        }
        /// <summary>
        /// Entry point for the UI: it stores the arguments for the worker, starts it and returns at
        /// once.
        /// </summary>
        public void Import(SkylineRunnerArgs args)
        {
            _skyline_args = args;
            RunWorker();
        }
    }
}
