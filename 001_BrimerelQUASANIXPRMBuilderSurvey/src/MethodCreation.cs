/*
 * Writes one instrument method file per survey experiment by splitting the first-to-last mass
 * range into equal slices. Export starts a BackgroundWorker. For each slice its work handler
 * reloads the XML modification template from the Resources folder and fills in the LC peak width,
 * isolation window, cycle time, precursor range and scan rate. It then opens the user's method
 * file through an IMethodXML context, applies the modifications and saves the result under a new
 * name. IsEnabled checks once that the template and the context can be created, and caches only
 * success. The tools flag is cleared when a run starts and restored when the worker completes.
 */
namespace Brimerel.QUASANIX.PRMBuilder.SurveyCreator
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Xml;
    using Brimerel.QUASANIX.PRMBuilder.AssayRefinement;
    using System.ComponentModel;
    using System.Collections.Generic;
    using Brimerel.QUASANIX.Common.SignalProcessing;
    using Brimerel.QUASANIX.MethodXMLFactory;
    using Brimerel.QUASANIX.MethodXMLInterface;
    using System.Text;
    using System.Globalization;

    /// <summary>
    /// Responsible for
    ///     Creating new methods for survey experiment
    /// </summary>
    internal class MethodCreation
    {
        /// <summary>
        /// Ends with a separator, so TemplateName can append the file name by plain concatenation.
        /// </summary>
        public static string Directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources") + Path.DirectorySeparatorChar;
        public static string TemplateName = Directory + "dia_modification_template.xml";

        /// <summary>
        /// Set only after a successful check. A failed check is retried on every later IsEnabled
        /// call.
        /// </summary>
        private bool _is_initialized = false;

        private ProgressReporter _progress_reporter;
        private BackgroundWorker _worker;
        private SurveyParams _parameters;
        private UIParameter<bool> _tools_enabled;

        /// <summary>
        /// The XPath is evaluated from the document element. A missing node throws an
        /// ApplicationException carrying the path instead of returning null, so callers can use the
        /// result directly.
        /// </summary>
        public XmlNode GetNode(XmlDocument document, string xpath)
        {
            XmlNode node = document.DocumentElement.SelectSingleNode(xpath);
            if (node == null)
                throw new ApplicationException(string.Format("Could not access element at {0}", xpath));
            return node;
        }

        private XmlNode GetDIAScanNode(XmlDocument document)
        {
            return GetNode(document, "//Modification/Experiment/DIAScan");
        }

        /// <summary>
        /// Loaded fresh on each call, so every output file starts from an unmodified template.
        /// </summary>
        private XmlDocument GetTemplateMethodXML()
        {
            if (!File.Exists(TemplateName))
                throw new ApplicationException(string.Format("Missing resource file {0}", TemplateName));

            var document = new XmlDocument();
            document.Load(TemplateName);
            return document;
        }

        /// <summary>
        /// On failure the exception message, and any inner message, is appended to log.txt in the
        /// application folder before the exception is rethrown.
        /// </summary>
        private IMethodXML GetMethodXML()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt");
            try
            {
                return MethodXMLFactory.CreateContext("Stellar", "1.0").Create();
            }
            catch (Exception e)
            {
                File.AppendAllLines(path, new List<string> { e.Message });
                if (e.InnerException != null)
                    File.AppendAllLines(path, new List<string> { e.InnerException.Message });
                throw e;
            }
        }

        /// <summary>
        /// Success needs both a template that contains a DIAScan node and a method XML context that
        /// can be created. The objects themselves are discarded. Any exception yields false.
        /// </summary>
        public bool IsEnabled()
        {
            if (_is_initialized)
                return true;
            try
            {
                XmlNode diaScanNode = GetDIAScanNode(GetTemplateMethodXML());
                IMethodXML methodXML = GetMethodXML();
                _is_initialized = true;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The ProgressReporter is built around the same worker, so its reports reach the
        /// ProgressChanged handler wired below.
        /// </summary>
        public MethodCreation(ProgressDisplay progress_display, SurveyParams parameters, UIParameter<bool> tools_enabled)
        {
            _worker = new BackgroundWorker();
            _progress_reporter = new ProgressReporter(_worker, progress_display);
            _parameters = parameters;
            _tools_enabled = tools_enabled;
            InitializeWorkers();
        }

        private void InitializeWorkers()
        {
            _worker.WorkerReportsProgress = true;
            _worker.DoWork += new DoWorkEventHandler(worker_DoWorkLoadReport);
            _worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            _worker.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Runs on the worker thread. Invalid input shows a message and returns without writing
        /// files. An exception inside the loop stops the remaining files, but files already saved
        /// stay on disk.
        /// </summary>
        private void worker_DoWorkLoadReport(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (_parameters.NumExperiments.Value <= 0)
                {
                    MessageBox.Show("Number of experiments must be > 0");
                    return;
                }
                if (_parameters.FirstMass.Value > _parameters.LastMass.Value)
                {
                    MessageBox.Show(string.Format("First Mass must be < Last Mass"));
                    return;
                }

                if (IsEnabled())
                {
                    // Example: FirstMass 400, LastMass 1000, 3 experiments give 200 per slice, so
                    // the slices are 400-600, 600-800 and 800-1000.
                    var range_per_scan = Math.Abs(_parameters.LastMass.Value - _parameters.FirstMass.Value) / _parameters.NumExperiments.Value;
                    // Output files go into the same folder as the chosen method file and reuse its
                    // base name.
                    var methodfile_directory = Path.GetDirectoryName(_parameters.MethodTemplateName.FullPath);
                    var methodfile_basename = Path.GetFileNameWithoutExtension(_parameters.MethodTemplateName.FullPath);
                    for (var i = 0; i < _parameters.NumExperiments.Value; i++)
                    {
                        var precursor_mz_first = _parameters.FirstMass.Value + i * range_per_scan;
                        var precursor_mz_last = precursor_mz_first + range_per_scan;
                        // F0 drops the fractions in the name, so a slice edge of 433.33 is written
                        // as 433, e.g. base_400to433.meth.
                        var out_file_name = Path.Combine(methodfile_directory, string.Format("{0}_{1:F0}to{2:F0}.meth", methodfile_basename, precursor_mz_first, precursor_mz_last));
                        _progress_reporter.SetProgressTextMessage(string.Format("Saving File {0} / {1}\n{2}", i + 1, _parameters.NumExperiments.Value, Path.GetFileName(out_file_name)));
                        // Progress is reported before each file is saved, so during the loop it
                        // peaks at (n-1)/n of 100. For n = 4 that is 75. The final 100 is set
                        // after the loop.
                        var progress = (double)i / (double) _parameters.NumExperiments.Value;
                        var percent = progress * 100;
                        _progress_reporter.SetProgressAmount((int)percent);

                        var document = GetTemplateMethodXML();
                        var lcNode = GetNode(document, "//GlobalMethodSettings/LCPeakWidth");
                        // Invariant culture keeps a period as the decimal separator whatever the
                        // user's culture is.
                        lcNode.InnerText = string.Format(CultureInfo.InvariantCulture, "{0:F2}", _parameters.LCPeakWidthSec.Value);
                        
                        var diaScanNode = GetDIAScanNode(document);
                        diaScanNode.SelectSingleNode("IsolationWindow").InnerText = string.Format(CultureInfo.InvariantCulture, "{0:F4}", _parameters.IsolationWidth.Value);
                        diaScanNode.SelectSingleNode("CycleTime").InnerText = string.Format(CultureInfo.InvariantCulture, "{0:F4}", _parameters.CycleTimeSec.Value);
                        diaScanNode.SelectSingleNode("PrecursorFirstMass").InnerText = string.Format(CultureInfo.InvariantCulture, "{0:F4}", precursor_mz_first);
                        diaScanNode.SelectSingleNode("PrecursorLastMass").InnerText = string.Format(CultureInfo.InvariantCulture, "{0:F4}", precursor_mz_last);

                        // ScanRate.Value is an index that is cast to the enum and then turned into
                        // the name the XML expects.
                        diaScanNode.SelectSingleNode("ScanRate").InnerText = InstTimeUtils.ConvertScanRateEnumToXMLModName((InstTimeUtils.ScanRate)_parameters.ScanRate.Value);

                        // A new context per file. It opens the user's method file, not the XML
                        // template, and then applies the edited template to it.
                        var methodXML = GetMethodXML();
                        methodXML.Open(_parameters.MethodTemplateName.FullPath);
                        methodXML.ApplyMethodModificationsFromXML(document.OuterXml);
                        methodXML.SaveAs(out_file_name);
                    }
                    _progress_reporter.SetProgressAmount(100);
                }
            }
            catch (Exception ex)
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendLine("Issue Creating Methods");
                stringBuilder.Append("This program creates new method files, using the first DIA experiment in the method as a template. ");
                stringBuilder.Append("Ensure that the method has a DIA Experiment without Background Alignment Enabled\n");
                stringBuilder.AppendLine(string.Format("Inner Exception:\n\t{0}",ex.Message));
                MessageBox.Show(stringBuilder.ToString());
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, so the progress bar can be
        /// set directly.
        /// </summary>
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            _progress_reporter.ProgressDisplay.ProgressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs after both normal completion and the early returns, so the display is reset and the
        /// tools are re-enabled in every case.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _progress_reporter.ProgressDisplay.Visibility = Visibility.Hidden;
            _progress_reporter.ProgressDisplay.ProgressBar.Value = 0;
            _progress_reporter.ProgressDisplay.ProgressBar.IsIndeterminate = false;
            _progress_reporter.ProgressDisplay.ProgressText.Value = string.Empty;
            _tools_enabled.Value = true;
        }

        /// <summary>
        /// The display is shown and the tools are disabled only when a new run actually starts.
        /// </summary>
        private void RunWorker()
        {
            if (!_worker.IsBusy)
            {
                _progress_reporter.ProgressDisplay.Visibility = Visibility.Visible;
                _tools_enabled.Value = false;
                _worker.RunWorkerAsync();
            }
        }

        public void Export()
        {
            RunWorker();
        }
    }
}
