using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Brimerel.QUASANIX.Common.SignalProcessing;
using Brimerel.QUASANIX.PRMBuilder.Common;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    using Brimerel.QUASANIX.MethodXMLInterface;

    /// <summary>
    /// Writes the refined assays out: a precursor list per assay, a method file per assay made from
    /// the method template, and the Skyline document with the export settings of the analyzer.
    /// Every output is named after the method path: the output base name in the report's folder.
    /// </summary>
    public class CreateMethods
    {
        private const string INSTRUMENT_MODEL = "Stellar";
        private const string INSTRUMENT_VERSION = "1.0";
        private const string PRECURSOR_FILE_HEADER = "Compound,m/z,z,t start (min),t stop (min),Polarity,First Mass,Last Mass,FAIMS CV";

        private AbsQuanModifier _abs_quan_modifier = new AbsQuanModifier();
        private Process _skyline_process;

        /// <summary>
        /// The method writer of the instrument software, or null when it isn't installed.
        /// </summary>
        public IMethodXML GetMethodXML()
        {
            try
            {
                return MethodXMLFactory.CreateContext(INSTRUMENT_MODEL, INSTRUMENT_VERSION).Create();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Stops a Skyline export that is still running.
        /// </summary>
        public void KillProcess()
        {
            if (_skyline_process != null && !_skyline_process.HasExited)
            {
                _skyline_process.Kill();
            }
        }

        /// <summary>
        /// The Skyline export rewrites the Skyline document the report came from, so it needs that
        /// document and the Skyline runner.
        /// </summary>
        public bool CanExportSkylineFile(RefinementParams refinement_params)
        {
            return File.Exists(refinement_params.SkylineDocName) && File.Exists(refinement_params.SkylineRunnerPath.FullPath);
        }

        /// <summary>
        /// The output base name in the report's folder, without extension; the report's own name
        /// when no base name is set.
        /// </summary>
        public static string GetMethodPath(RefinementParams refinement_params)
        {
            var report = refinement_params.ReportFileName.FullPath;
            var name = string.IsNullOrEmpty(refinement_params.OutputBaseName.Value) ? Path.GetFileNameWithoutExtension(report) : refinement_params.OutputBaseName.Value;
            return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(report)), name);
        }

        private static string Format(double value, string format = "F4")
        {
            return value.ToString(format, CultureInfo.InvariantCulture);
        }

        private static KeyValuePair<string, RowArgs> CreateRow(Acquisition acquisition, string name, double mz, RefinementParams refinement_params, ShiftRetentionTimes shift)
        {
            // The window is moved onto the time axis of the alignment reference file.
            var rt_start = Math.Max(0.0, shift.GetShiftedRTMin(mz, acquisition.AcquisitionWindowExtent.Min));
            var rt_stop = Math.Max(rt_start, shift.GetShiftedRTMin(mz, acquisition.AcquisitionWindowExtent.Max));
            var scan_range = refinement_params.IsOptimizedScanRange.Value ? acquisition.TransitionMzExtent : refinement_params.ScanRange.Extent;
            return new KeyValuePair<string, RowArgs>(name, new RowArgs(acquisition, Format(mz), acquisition.Z, rt_start, rt_stop,
                acquisition.Polarity, scan_range.Min, scan_range.Max, acquisition.FAIMSCV < Report.INVALID_FAIMS_CV));
        }

        /// <summary>
        /// One row per acquisition, with its compound name. Under absolute quantitation a heavy
        /// precursor with a single K or R also gets the row of its light form, whose m/z is lower
        /// by the label mass over the charge.
        /// </summary>
        public List<KeyValuePair<string, RowArgs>> GetRows(List<Acquisition> acquisitions, RefinementParams refinement_params, ShiftRetentionTimes shift)
        {
            var rows = new List<KeyValuePair<string, RowArgs>>();
            foreach (var acquisition in acquisitions)
            {
                var precursor = acquisition.Precursors.First();
                var heavy_mod = (refinement_params.IsAbsoluteQuan.Value && acquisition.Precursors.Count == 1 && !_abs_quan_modifier.HasMultipleMods(precursor)) ? _abs_quan_modifier.GetHeavyMod(precursor) : null;
                if (heavy_mod == null)
                {
                    rows.Add(CreateRow(acquisition, acquisition.Name, acquisition.IsolationCenter, refinement_params, shift));
                    continue;
                }
                var light_mz = precursor.Mz - heavy_mod.ModificationMass / Math.Max(1, Math.Abs(precursor.Z));
                rows.Add(CreateRow(acquisition, precursor.CompoundName, light_mz, refinement_params, shift));
                rows.Add(CreateRow(acquisition, _abs_quan_modifier.GetHeavyName(precursor), precursor.Mz, refinement_params, shift));
            }
            return rows;
        }

        /// <summary>
        /// The rows as the precursor list of an assay. The scan range is left out where it isn't
        /// exported, and the FAIMS CV where the acquisition has none.
        /// </summary>
        public string GetPrecursorTable(List<KeyValuePair<string, RowArgs>> rows, RefinementParams refinement_params)
        {
            var table = new StringBuilder();
            table.AppendLine(PRECURSOR_FILE_HEADER);
            foreach (var name_row in rows)
            {
                var row = name_row.Value;
                table.AppendLine(string.Join(",", name_row.Key, row.AcquisitionMZString, row.Z.ToString(CultureInfo.InvariantCulture),
                    Format(row.RTStart), Format(row.RTStop), row.Polarity,
                    refinement_params.IsExportingScanRange ? Format(row.FirstMass, "F1") : "",
                    refinement_params.IsExportingScanRange ? Format(row.LastMass, "F1") : "",
                    row.IsFAIMS ? Format(row.Acquisition.FAIMSCV, "F2") : ""));
            }
            return table.ToString();
        }

        /// <summary>
        /// Writes "{method path}_{n}.csv" for assay n (from 1) and returns the method path.
        /// </summary>
        public string ExportPrecursorFiles(List<List<Acquisition>> assays, RefinementParams refinement_params, ProgressReporter progress_reporter)
        {
            var method_path = GetMethodPath(refinement_params);
            var shift = new ShiftRetentionTimes(refinement_params.RTShiftsetName);
            Utilities.ReportProgressMessage(progress_reporter, "Writing Precursor Files");
            for (int i = 0; i < assays.Count; i++)
            {
                Utilities.ReportProgressAmount(progress_reporter, i * 100 / assays.Count);
                File.WriteAllText($"{method_path}_{i + 1}.csv", GetPrecursorTable(GetRows(assays[i], refinement_params, shift), refinement_params));
            }
            return method_path;
        }

        /// <summary>
        /// The modification that puts one assay into the method template: the LC peak width, and
        /// the cycle time, scan rate and precursor list of the targeted MSn experiment.
        /// </summary>
        public string GetMethodModificationXML(List<KeyValuePair<string, RowArgs>> rows, RefinementParams refinement_params)
        {
            var scan = new XElement("tMSnScan",
                new XElement("CycleTime", Format(refinement_params.CycleTimeSec.Value)),
                new XElement("MassList", GetPrecursorTable(rows, refinement_params)));
            if (refinement_params.ScanRate.IsVisible)
            {
                scan.Add(new XElement("ScanRate", InstTimeUtils.ConvertScanRateEnumToXMLModName((InstTimeUtils.ScanRate)refinement_params.ScanRate.Value)));
            }
            return new XElement("MethodModifications",
                new XElement("GlobalMethodSettings", new XElement("LCPeakWidth", Format(refinement_params.LCPeakWidthSec.Value, "F2"))),
                new XElement("Modification", new XElement("Experiment", scan))).ToString();
        }

        /// <summary>
        /// Writes "{method path}_{n}" with the template's extension for assay n (from 1), each from
        /// a fresh copy of the template. Nothing is written without a template or the instrument
        /// software.
        /// </summary>
        public void ExportMethodFiles(List<List<Acquisition>> assays, RefinementParams refinement_params, ProgressReporter progress_reporter)
        {
            var template = refinement_params.MethodTemplateName;
            if (!template.IsEnabledAndHasPath || GetMethodXML() == null)
            {
                return;
            }
            var method_path = GetMethodPath(refinement_params);
            var shift = new ShiftRetentionTimes(refinement_params.RTShiftsetName);
            for (int i = 0; i < assays.Count; i++)
            {
                var out_file_name = $"{method_path}_{i + 1}{Path.GetExtension(template.FullPath)}";
                Utilities.ReportProgressMessage(progress_reporter, $"Saving Method {i + 1} / {assays.Count}\n{Path.GetFileName(out_file_name)}");
                Utilities.ReportProgressAmount(progress_reporter, i * 100 / assays.Count);
                var method_xml = GetMethodXML();
                method_xml.Open(template.FullPath);
                method_xml.ApplyMethodModificationsFromXML(GetMethodModificationXML(GetRows(assays[i], refinement_params, shift), refinement_params));
                method_xml.SaveAs(out_file_name);
            }
            Utilities.ReportProgressAmount(progress_reporter, 100);
        }

        /// <summary>
        /// The Skyline runner commands that save the Skyline document as "{method path}.sky" with
        /// the analyzer's export settings, and the TMT reporter ions when the document has them.
        /// </summary>
        public List<string> GetSkylineCommands(string method_path, RefinementParams refinement_params)
        {
            var p = new JsonFileLoader().LoadFromPath<DefaultSkylineExportParams>(ResourceConstants.GetSkylineExportParams(refinement_params));
            var commands = new List<string>()
            {
                $"--in=\"{refinement_params.SkylineDocName}\"",
                $"--out=\"{method_path}.sky\"",
                $"--tran-precursor-ion-charges={p.TransPrecursorIonCharges}",
                $"--tran-product-ion-charges={p.TransProductIonCharges}",
                $"--tran-product-ion-types={p.TransProductIonTypes}",
                $"--tran-product-start-ion=\"{p.TransProductStartIon}\"",
                $"--tran-product-end-ion=\"{p.TransProductEndIon}\"",
                $"--library-match-tolerance={p.LibraryMatchTolerance}",
                $"--library-pick-product-ions={p.LibraryPickProductIons}",
                $"--full-scan-precursor-isotopes={p.FullScanPrecursorIsotopes}",
                $"--full-scan-precursor-analyzer={p.FullScanPrecursorAnalyzer}",
                $"--full-scan-acquisition-method={p.FullScanAcquisitionMethod}",
                $"--full-scan-product-analyzer={p.FullScanProductAnalyzer}",
                $"--full-scan-product-res={Format(p.FullScanProductRes, "G")}",
                $"--full-scan-product-res-mz={Format(p.FullScanProductResMZ, "G")}",
                $"--full-scan-rt-filter={p.FullScanRTFilter}",
                $"--full-scan-rt-filter-tolerance={Format(p.FullScanRTFilterTolerance, "G")}",
                $"--instrument-method-mz-tolerance={Format(p.InstrumentMethodMZTolerance, "G")}",
                $"--instrument-min-mz={Format(p.InstrumentMinMZ, "G")}",
                $"--instrument-max-mz={Format(p.InstrumentMaxMZ, "G")}",
            };
            var special_ions = ModificationUtils.GetTMTSpecialStrings(refinement_params);
            if (special_ions.Count > 0)
            {
                commands.Add("--tran-product-clear-special-ions");
                commands.AddRange(special_ions.Select(x => $"--tran-product-add-special-ion=\"{x}\""));
            }
            commands.Add("--save");
            return commands;
        }

        /// <summary>
        /// Runs the Skyline runner on the commands and waits for it; a failed run throws with the
        /// log file to read.
        /// </summary>
        public void ExportSkylineFile(string method_path, RefinementParams refinement_params, ProgressReporter progress_reporter)
        {
            Utilities.ReportProgressMessage(progress_reporter, "Writing Skyline Document");
            var log_file = method_path + "_log.txt";
            _skyline_process = SkylineCommandLine.Run(new SkylineCommandLineArgs()
            {
                BatchCommands = SkylineCommandLine.ComposeCommands(new List<List<string>> { GetSkylineCommands(method_path, refinement_params) }),
                BatchFilePath = method_path + "_bat.txt",
                LogFilePath = log_file,
                SkylineRunnerPath = refinement_params.SkylineRunnerPath.FullPath,
            });
            _skyline_process.WaitForExit();
            if (_skyline_process.ExitCode != 0)
            {
                throw new ApplicationException($"The Skyline export failed, see {log_file}");
            }
        }
    }
}
