using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Brimerel.QUASANIX.Common.SignalProcessing;
using Brimerel.QUASANIX.PRMBuilder.AssayRefinement;
using Brimerel.QUASANIX.PRMBuilder.Common;
using SkylineTool;
using Xunit;

namespace QUASANIX.Tests.AssayRefinement
{
    /// <summary>
    /// The jobs of 012's main window through ReportManagement as MainWindow builds it, with null for
    /// its window, charts, checkbox and progress display. A method that touches one of those, or
    /// WPF's application, can't run here (PresentationCore won't load), so the test makes that
    /// method's calls itself, in its order.
    /// </summary>
    [Collection("User settings")]
    public class AssayRefinementJobsTests : IDisposable
    {
        private readonly AssayData _data = new AssayData();
        private readonly ChartTitles _titles = new ChartTitles();

        public void Dispose() => _data.Dispose();

        private ReportManagement NewReportManagement(RefinementParams p)
        {
            return new ReportManagement(null, p, new UIParameter<bool>(), null, null, _titles, null, null);
        }

        private string WriteRawFile(string name)
        {
            var raw = new StringBuilder();
            for (int scan = 1; scan <= 60; scan++)
            {
                raw.AppendLine(scan % 2 == 1
                    ? $"SCAN {scan} {scan * 0.5:F2} FTMS + p NSI Full ms [400.00-1000.00]"
                    : $"SCAN {scan} {scan * 0.5:F2} ITMS + c NSI Full ms2 450.00@hcd30.00 iso=50.00 [150.00-1000.00]");
                raw.AppendLine("CENTROIDS 450.2:1000 500.3:2000 600.3:1500");
            }
            return _data.Write(name, raw.ToString());
        }

        /// <summary>
        /// Loading: PEPTIDEK scores best in run2, ELVISR in run1, and the report's raw files are
        /// found beside it.
        /// </summary>
        [Fact]
        public void LoadReport_KeepsTheBestRunOfEachPrecursorAndReadsTheRawFiles()
        {
            var p = AssayData.MakeParams();
            var rows = new List<string> { string.Join(",", AssayData.HEADER) };
            foreach (var (file, scale_a, scale_b) in new[] { ("run1.raw", 1.0, 3.0), ("run2.raw", 2.0, 1.0) })
            {
                rows.Add(AssayData.ReportRow(file, "PEPTIDEK", 450.25, "P1", 500.3, "y4", 1000 * scale_a));
                rows.Add(AssayData.ReportRow(file, "PEPTIDEK", 450.25, "P1", 600.3, "y5", 2000 * scale_a));
                rows.Add(AssayData.ReportRow(file, "ELVISR", 350.7, "P2", 400.2, "y3", 3000 * scale_b));
                rows.Add(AssayData.ReportRow(file, "ELVISR", 350.7, "P2", 500.3, "y4", 1000 * scale_b));
            }
            // Deep enough that the search of the report's ancestors stays in the test's folder.
            Directory.CreateDirectory(_data.Path("a/b"));
            var report = _data.Write("a/b/report.csv", string.Join("\n", rows) + "\n");
            WriteRawFile("a/b/run1.raw");
            WriteRawFile("a/b/run2.raw");
            p.SkylineDocName = _data.Path("a/b/assay.sky");
            p.ReportFileName.SetPath(report);
            p.ApexLCPeakWidthSec = 20;

            // worker_DoWorkLoadReport runs Report.OpenReport, whose raw-file search goes through
            // Application.Current's dispatcher and a WPF window, which can't run here: OpenReport's
            // steps follow, the raw files found without the dialog.
            var transitions = Report.LoadTransitions(report, new ProgressReporter(), out DocumentMode document_mode);
            var found_all = FindRawFiles.WereAllRawFilesFound(Report.ReduceRawFiles(transitions),
                FindRawFiles.FindRawFilesInObviousLocations(new List<string> { report, p.SkylineDocName }), out var raw_paths, out var not_found);
            var packaged = Report.PackageTransitionsByPrecAndFile(transitions);
            p.RawFiles.Files = FindRawFiles.OrderFilesByDescendingDate(raw_paths);
            var rt_params = AlignmentManagement.LoadRTAlignParametersFromFile(p);
            var alignment_info = new Brimerel.QUASANIX.PRMBuilder.AssayRefinement.Export.AlignmentInfo(p.RawFiles.Files, rt_params);
            p.EndTimeMin = alignment_info.EndTimeMin;
            p.DocumentMode = document_mode;
            var precursors = Metrics.ReducePrecursorsToBestPerPrecCharge(packaged, p);
            Report.CheckForTMTMods(precursors, p);

            Assert.Equal(DocumentMode.Protein, document_mode);
            Assert.Equal(8, transitions.Count);
            Assert.True(found_all, string.Join(";", not_found));
            Assert.Equal(4.0f, rt_params.DeltaTimeSec);
            Assert.Equal(30.0, alignment_info.EndTimeMin);
            Assert.Equal(2, precursors.Count);
            var peptide = precursors.Single(x => x.CompoundName == "PEPTIDEK");
            Assert.Equal("run2.raw", peptide.FileName);
            Assert.Equal(new[] { 2000.0, 4000.0 }, peptide.TransitionMetrics.Select(x => x.Area));
            Assert.Equal("run1.raw", precursors.Single(x => x.CompoundName == "ELVISR").FileName);
            Assert.Equal(10.2, peptide.MedianRTMin, 6);
            Assert.False(p.HasTMTMods.Value);
            // The runs have no DIA windows, so they are not all targeted DIA.
            Assert.False(TargetedDIA.AreAllFilesTDIA(alignment_info));
        }

        /// <summary>
        /// Refining: B has one transition above the 1000 area threshold and needs two, so it goes;
        /// A keeps its two large transitions and C all three. In a 3 s cycle both fit one assay,
        /// and the titles count them.
        /// </summary>
        [Fact]
        public void Refine_KeepsPrecursorsWithEnoughGoodTransitionsAndSplitsThemIntoAssays()
        {
            var p = AssayData.MakeParams();
            p.MinAbsArea.Value = 1000;
            var management = NewReportManagement(p);
            management.AllPrecursors = new List<Precursor>
            {
                AssayData.WithMetrics(AssayData.MakePrecursor("AAAK", 400, "P1", 10, 5000, 4000, 500), p),
                AssayData.WithMetrics(AssayData.MakePrecursor("BBBK", 410, "P2", 10, 800, 900, 2000), p),
                AssayData.WithMetrics(AssayData.MakePrecursor("CCCK", 420, "P3", 12, 3000, 3000, 3000), p),
            };

            // UpdateUserMetricsCharts and UpdateAssayCharts (not load balanced) draw on the charts
            // and read the checkbox between these calls.
            p.UpdateVariableParams();
            management.RefinedPrecursors = Metrics.RefinePrecursorsByUserParams(management.AllPrecursors, p);
            management.OptimizedAcquisitions = Metrics.SplitPrecursorsIntoAssays(management.RefinedPrecursors, management.AllPrecursors, p);
            management.UpdateChartTitles();

            Assert.Equal(new[] { "AAAK", "CCCK" }, management.RefinedPrecursors.Select(x => x.CompoundName));
            Assert.Equal(new[] { 5000.0, 4000.0 }, management.RefinedPrecursors[0].Transitions.Select(x => x.Area));
            Assert.Equal(3, management.RefinedPrecursors[1].Transitions.Count);
            Assert.Equal(3.0, p.CycleTimeSec.Value);
            var assay = Assert.Single(management.OptimizedAcquisitions);
            Assert.Equal(new[] { "AAAK", "CCCK" }, assay.Select(x => x.Name));
            Assert.Equal(9.0, assay[0].AcquisitionWindowExtent.Min, 9);
            Assert.Equal(11.0, assay[0].AcquisitionWindowExtent.Max, 9);
            Assert.Equal("Abs. Area 6 / 9: 66.7%", _titles.AbsAreaTitle.Value);
            Assert.Equal("Total Good Precursors 2 / 3: 66.7%", _titles.NumPrecursorsTitle.Value);
            Assert.Equal("Minimum Instrument Time for 1 Refined List of 2 Precursors, 2 of 3 Proteins", _titles.InstTimeTitle.Value);
        }

        /// <summary>
        /// Chart data: the histograms count every transition of all precursors and of the refined
        /// ones, and the cycle-time series books each precursor's scan time over its window.
        /// </summary>
        [Fact]
        public void ChartData_BinsTheMetricsAndBooksTheScanTimes()
        {
            var p = AssayData.MakeParams();
            p.Analyzer.Value = (int)InstTimeUtils.AnalyzerType.Triple;
            var all = new List<Precursor>
            {
                AssayData.WithMetrics(AssayData.MakePrecursor("AAAK", 400, "P1", 10, 5000, 4000, 500), p),
                AssayData.WithMetrics(AssayData.MakePrecursor("BBBK", 410, "P2", 20, 800, 900, 2000), p),
            };
            var refined = Metrics.RefinePrecursorsByUserParams(all, p);

            // ChartsUserMetrics.UpdateRefinedSet and ChartInstTime.Update without their charts.
            var all_data = new ChartDataTransitions(32);
            var maxima = all_data.GetHistMaxima(refined);
            all_data.ReinitializeHistograms(maxima);
            all_data.SetData(p, all);
            var series = new ChartDataSeries();
            series.SetData(refined, p);

            Assert.Equal(6, all_data.AbsAreaHist.Counts.Sum());
            Assert.Equal(6, all_data.CorrelationHist.Counts.Sum());
            Assert.Equal(2, all_data.NumTransitionsHist.Counts[2]);
            // 20 min is the latest retention time; its axis gets 10% headroom over 32 bins.
            Assert.Equal(22.0, all_data.RetentionTimeHist.MaxValue, 9);
            Assert.Equal(3, all_data.RetentionTimeHist.Counts[14]);
            Assert.Equal(3, all_data.RetentionTimeHist.Counts[29]);
            // Triple quadrupole: 0.5 ms + 3 transitions x 1 ms dwell, from 9 to 11 min.
            var at_10_min = Enumerable.Range(0, series.InstrumentTimeMSec.GetLength(0)).OrderBy(i => Math.Abs(series.InstrumentTimeMSec[i, 0] - 10)).First();
            Assert.Equal(3.5, series.InstrumentTimeMSec[at_10_min, 1], 9);
            Assert.Equal(0.0, series.InstrumentTimeMSec[0, 1]);
        }

        /// <summary>
        /// Send to Skyline: P2 has no kept peptide and goes whole; P1 loses its unkept peptide and
        /// the failing transition of its kept one.
        /// </summary>
        [Fact]
        public void SendToSkyline_DeletesWhatTheAssayDoesNotKeep()
        {
            var p = AssayData.MakeParams();
            p.MinAbsArea.Value = 1000;
            var kept = AssayData.WithMetrics(AssayData.MakePrecursor("AAAK", 400, "P1", 10, 5000, 500), p);
            var dropped = AssayData.WithMetrics(AssayData.MakePrecursor("DDDK", 430, "P1", 10, 5000, 5000), p);
            var other = AssayData.WithMetrics(AssayData.MakePrecursor("EEEK", 440, "P2", 10, 5000, 5000), p);
            var client = new SkylineToolClient("connection", "PRM Refiner");
            var management = NewReportManagement(p);
            management.SetSkylineToolClient(client);
            management.AllPrecursors = new List<Precursor> { kept, dropped, other };
            management.OptimizedAcquisitions = new List<List<Acquisition>> { new List<Acquisition> { new Acquisition(kept, p) } };

            // worker_DoWorkSyncWithSkyline's call between writing to the progress display and
            // bringing Skyline to the front through user32.
            Assert.Equal(client.GetProcessId(), management.SendSkylineFilteredLocators());
            Assert.Equal(new[] { "AAAK/y5", "P1/DDDK", "P2" }, client.DeletedElements);
        }

        /// <summary>
        /// Create Methods: two assays give two precursor lists and two method files from the
        /// template, and the Skyline runner saves the document with the linear trap's settings.
        /// </summary>
        [Fact]
        public void CreateMethods_WritesPrecursorListsMethodsAndTheSkylineDocument()
        {
            var p = AssayData.MakeParams();
            p.ReportFileName.SetPath(_data.Write("report.csv", ""));
            p.OutputBaseName.Value = "assay";
            var template = _data.Write("template.meth",
                "<Method><GlobalMethodSettings><LCPeakWidth>10</LCPeakWidth></GlobalMethodSettings><Experiment><tMSnScan /></Experiment></Method>");
            p.SkylineDocName = _data.Write("doc.sky", "<skyline_document><setting name=\"targets\" value=\"2\" /></skyline_document>");
            p.RawFiles.Files = new List<string>();
            var management = NewReportManagement(p);
            management.OptimizedAcquisitions = new List<List<Acquisition>>
            {
                new List<Acquisition> { new Acquisition(AssayData.MakePrecursor("AAAK", 400.25, "P1", 10, 5000, 4000), p) },
                new List<Acquisition> { new Acquisition(AssayData.MakePrecursor("BBBK", 410.5, "P2", 20, 5000, 4000), p) },
            };
            // MainWindow's start looks for the method writer and enables the template box; the
            // template and the Skyline runner (the stand-in under Resources) are then chosen.
            p.SetAnalyzerVisibiltyState();
            Assert.True(management.IsThoriumSWInstalled());
            p.MethodTemplateName.EnableAndClear();
            p.MethodTemplateName.SetPath(template);
            p.SkylineRunnerPath.CheckForProgramAndSet();

            // worker_DoWorkExportMethod's calls for the linear trap, in its order, on the
            // management's own CreateMethods: the worker sets the window's progress bar, a WPF
            // control, so it can't be compiled here.
            var create_methods = (CreateMethods)typeof(ReportManagement).GetField("_create_methods", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(management);
            Assert.True(management.IsOptimized);
            var method_path = create_methods.ExportPrecursorFiles(management.OptimizedAcquisitions, p, null);
            create_methods.ExportMethodFiles(management.OptimizedAcquisitions, p, null);
            Assert.True(management.CanExportToSkyline);
            create_methods.ExportSkylineFile(method_path, p, null);

            Assert.Equal(_data.Path("assay"), method_path);
            Assert.Equal(new[] { "assay.sky", "assay_1.csv", "assay_1.meth", "assay_2.csv", "assay_2.meth", "assay_bat.txt", "assay_log.txt" },
                Directory.GetFiles(_data.Dir, "assay*").Select(Path.GetFileName).OrderBy(x => x, StringComparer.Ordinal));
            Assert.Equal(new[] { "Compound,m/z,z,t start (min),t stop (min),Polarity,First Mass,Last Mass,FAIMS CV",
                "AAAK,400.2500,2,9.0000,11.0000,Positive,200.0,1500.0," }, File.ReadAllLines(method_path + "_1.csv"));
            Assert.Equal("BBBK,410.5000,2,19.0000,21.0000,Positive,200.0,1500.0,", File.ReadAllLines(method_path + "_2.csv")[1]);
            var method = XElement.Load(method_path + "_2.meth");
            Assert.Equal("30.00", method.Element("GlobalMethodSettings").Element("LCPeakWidth").Value);
            var scan = method.Element("Experiment").Element("tMSnScan");
            Assert.Equal("3.0000", scan.Element("CycleTime").Value);
            Assert.Equal("ScanRate_125", scan.Element("ScanRate").Value);
            Assert.Contains("BBBK,410.5000,2,19.0000,21.0000", scan.Element("MassList").Value);
            var document = XElement.Load(method_path + ".sky");
            var settings = document.Elements("setting").ToDictionary(x => x.Attribute("name").Value, x => x.Attribute("value").Value);
            Assert.Equal("2", settings["targets"]);
            Assert.Equal("qit", settings["full-scan-product-analyzer"]);
            Assert.Equal("PRM", settings["full-scan-acquisition-method"]);
            Assert.Equal("0.5", settings["full-scan-product-res"]);
        }
    }
}
