using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Brimerel.QUASANIX.Common.SignalProcessing;
using Brimerel.QUASANIX.PRMBuilder.AssayRefinement;
using Brimerel.QUASANIX.PRMBuilder.Common;
using RetentionTimeAlignment;
using Xunit;

namespace QUASANIX.Tests.AssayRefinement
{
    /// <summary>
    /// The rules the 012 jobs rest on: thresholds, assay building in the cycle-time budget,
    /// histogram bins, the rows and commands of Create Methods, and the settings read on load.
    /// </summary>
    [Collection("User settings")]
    public class AssayRefinementRulesTests : IDisposable
    {
        private readonly AssayData _data = new AssayData();

        public void Dispose() => _data.Dispose();

        private static TransitionMetric Metric(double area, double width_sec, double product_mz = 500)
        {
            return new TransitionMetric(AssayData.MakeTransition("AAAK", 400, "P1", product_mz, 10, area), 0.9, area, 10, 0.5, width_sec, 10);
        }

        /// <summary>
        /// A transition with empty chromatogram cells is read with no points and left out of its
        /// precursor; the rest of the report loads.
        /// </summary>
        [Fact]
        public void ReportLoad_ReadsEmptyChromatogramCellsAsNoPoints()
        {
            var report = _data.Write("report.csv", string.Join("\n", string.Join(",", AssayData.HEADER),
                AssayData.ReportRow("run1.raw", "PEPTIDEK", 450.25, "P1", 500.3, "y4", 1000),
                Regex.Replace(AssayData.ReportRow("run1.raw", "PEPTIDEK", 450.25, "P1", 600.3, "y5", 2000), "\"[^\"]*\"", "")));

            var transitions = Report.LoadTransitions(report, new ProgressReporter(), out _);

            Assert.Empty(transitions[1].RawTimesMin);
            Assert.Empty(transitions[1].RawIntensities);
            var precursor = Report.PackageTransitionsByPrecAndFile(transitions).Single().Value.Single().Value;
            Assert.Equal("y4", Assert.Single(precursor.Transitions).FragmentIon);
        }

        [Fact]
        public void Thresholds_AreStrictForAreasInclusiveForRangesAndCountGoodTransitions()
        {
            var p = AssayData.MakeParams();
            p.MinAbsArea.Value = 1000;
            p.RangeLCPeakWidthSec.Value = "10-20";

            Assert.False(p.IsGoodTransition(Metric(1000, 15)));
            Assert.True(p.IsGoodTransition(Metric(1000.5, 15)));
            Assert.True(p.IsGoodTransition(Metric(2000, 10)) && p.IsGoodTransition(Metric(2000, 20)));
            Assert.False(p.IsGoodTransition(Metric(2000, 20.5)));
            Assert.True(p.IsGoodTransition(Metric(2000, 15, 1500)));
            Assert.False(p.IsGoodTransition(Metric(2000, 15, 1500.5)));
            p.IsOptimizedScanRange.Value = true;
            Assert.True(p.IsGoodTransition(Metric(2000, 15, 1500.5)));
            p.RangeLCPeakWidthSec.Value = "0-100";

            // One transition above 1000 where two are needed: rejected, unless all are accepted.
            var weak = AssayData.MakePrecursor("BBBK", 410, "P2", 10, 800, 900, 2000);
            Assert.Empty(Metrics.RefinePrecursorsByUserParams(new List<Precursor> { weak }, p));
            p.IsAcceptAllPrecursors.Value = true;
            Assert.Single(Metrics.RefinePrecursorsByUserParams(new List<Precursor> { weak }, p));

            // One charge per peptide keeps the better scoring one.
            p.IsAcceptAllPrecursors.Value = false;
            p.IsSingleChargePerPeptide.Value = true;
            var charge_3 = new Precursor("AAAK", 300, 3, Report.INVALID_FAIMS_CV, IsotopeLabelType.Light);
            charge_3.AddTransition(AssayData.MakeTransition("AAAK", 300, "P1", 500, 10, 1500, z: 3));
            charge_3.AddTransition(AssayData.MakeTransition("AAAK", 300, "P1", 600, 10, 1500, fragment: "y6", z: 3));
            var refined = Metrics.RefinePrecursorsByUserParams(new List<Precursor> { AssayData.MakePrecursor("AAAK", 400, "P1", 10, 5000, 5000), charge_3 }, p);
            Assert.Equal(2, Assert.Single(refined).Z);
        }

        /// <summary>
        /// Triple quadrupole, 3 transitions at 1 ms dwell: 3.5 ms a precursor in a 10 ms cycle
        /// (30 s peaks at 3000 points), so two precursors fit at one time and a third does not.
        /// </summary>
        private static RefinementParams TripleParams()
        {
            var p = AssayData.MakeParams();
            p.Analyzer.Value = (int)InstTimeUtils.AnalyzerType.Triple;
            p.PointsPerPeak.Value = 3000;
            p.MaxPeptidesPerProtein.Value = 2;
            p.UpdateVariableParams();
            return p;
        }

        [Fact]
        public void Assays_BestPerProteinStaysInTheCycleAndSplittingDealsTheRestOut()
        {
            var p = TripleParams();
            var all = new List<Precursor>
            {
                AssayData.MakePrecursor("AAAK", 400, "P1", 10, 9000, 9000, 9000),
                AssayData.MakePrecursor("AAAAK", 401, "P1", 10, 5000, 5000, 5000),
                AssayData.MakePrecursor("BBBK", 410, "P2", 10, 5000, 5000, 5000),
                AssayData.MakePrecursor("CCCK", 420, "P3", 10, 4000, 4000, 4000),
            };
            var refined = Metrics.RefinePrecursorsByUserParams(all, p);

            // Rank by rank: AAAK, BBBK fit (7 ms); CCCK and AAAAK would make 10.5 ms.
            var best = Assert.Single(Metrics.RefinePrecursorsByBestPerProtein(refined, all, p));
            Assert.Equal(new[] { "AAAK", "BBBK" }, best.Select(x => x.Name));

            // All four need 14 ms, so two assays, dealt in score order within each protein.
            var assays = Metrics.SplitPrecursorsIntoAssays(refined, all, p);
            Assert.Equal(new[] { "AAAK", "BBBK" }, assays[0].Select(x => x.Name));
            Assert.Equal(new[] { "AAAAK", "CCCK" }, assays[1].Select(x => x.Name));
        }

        /// <summary>
        /// Alone, a 3.5 ms precursor never fills the 10 ms cycle, so its 2 min window widens
        /// towards the limit of ten times that; counting its own time twice stopped it at 2.5 min.
        /// </summary>
        [Fact]
        public void OptimizeAcquisitionWindows_WidensAWindowAsFarAsTheCycleAllows()
        {
            var p = TripleParams();
            p.IsOptimizeAcquisitionWidths.Value = true;
            var precursors = Metrics.RefinePrecursorsByUserParams(new List<Precursor> { AssayData.MakePrecursor("AAAK", 400, "P1", 30, 9000, 9000, 9000) }, p);

            var window = Metrics.RefinePrecursorsByBestPerProtein(precursors, precursors, p).Single().Single().AcquisitionWindowExtent;

            Assert.InRange(window.Range, 18.0, 20.0);
            Assert.Equal(30.0, window.Center, 6);
        }

        [Fact]
        public void Histograms_BinValuesIncludingTheMaximum()
        {
            var linear = new HistogramLinear(5, 0, 10);
            linear.AddData(new List<double> { 0, 1.9, 2, 9.99, 10, 10.1, -0.5 });
            Assert.Equal(new double[] { 3, 1, 0, 0, 2 }, linear.Counts);
            Assert.Equal(new double[] { 1, 3, 5, 7, 9 }, linear.PlotXAxis);
            linear.ComputeMetrics();
            Assert.Equal(8.0, linear.Percentile95);
            linear.Clear();
            Assert.All(linear.Counts, x => Assert.Equal(0.0, x));

            var geometric = new HistogramGeometric(5, 1, 16);
            geometric.AddData(new List<double> { 5, 0.5, 3.9 });
            Assert.Equal(new double[] { 1, 2, 4, 8, 16 }, geometric.XAxis.Select(x => Math.Round(x, 9)));
            Assert.Equal(new double[] { 1, 1, 1, 0, 0 }, geometric.Counts);
        }

        /// <summary>
        /// A heavy precursor with more than one K or R gets no light row: one label mass would put
        /// it at the wrong m/z.
        /// </summary>
        [Fact]
        public void PrecursorRows_AbsoluteQuantitationAddsTheLightFormAndTimesFollowTheShiftSet()
        {
            var p = AssayData.MakeParams();
            p.IsAbsoluteQuan.Value = true;
            var heavy = new Precursor("PEPTIDEK", 450.25, 2, Report.INVALID_FAIMS_CV, IsotopeLabelType.Heavy);
            heavy.AddTransition(AssayData.MakeTransition("PEPTIDEK", 450.25, "P1", 500, 10, 5000, label: "heavy"));
            var two_labels = new Precursor("KLVISLIVESK", 624.3642, 2, Report.INVALID_FAIMS_CV, IsotopeLabelType.Heavy);
            two_labels.AddTransition(AssayData.MakeTransition("KLVISLIVESK", 624.3642, "P2", 500, 10, 5000, label: "heavy"));
            var shift_file = _data.Path("runs.shiftset");
            var times = Enumerable.Range(0, 61).Select(x => x * 60f).ToArray();
            new IntrafractionShiftSet(new List<IntrafractionDatum> { new IntrafractionDatum(300, 600, times, times.Select(x => 30f).ToArray()) }).SerializeToBinary(shift_file);
            var create_methods = new CreateMethods();

            var table = create_methods.GetPrecursorTable(create_methods.GetRows(new List<Acquisition> { new Acquisition(heavy, p), new Acquisition(two_labels, p) }, p, new ShiftRetentionTimes(shift_file)), p);

            // The label mass 8.014199 over charge 2; the window 9-11 min moved 30 s later.
            Assert.Equal(new[] { "PEPTIDEK,446.2429,2,9.5000,11.5000,Positive,200.0,1500.0,", "PEPTIDEK[+8],450.2500,2,9.5000,11.5000,Positive,200.0,1500.0,",
                "KLVISLIVESK,624.3642,2,9.5000,11.5000,Positive,200.0,1500.0," },
                table.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries).Skip(1));
            Assert.Throws<ApplicationException>(() => new ShiftRetentionTimes(_data.Path("missing.shiftset")));
        }

        [Fact]
        public void SkylineCommands_CarryTheTMTReporterIonsOfTheAnalyzerResolution()
        {
            var p = AssayData.MakeParams();
            p.SkylineDocName = "doc.sky";
            p.HasTMTMods.Value = true;
            p.TMTModType = ModificationUtils.ModType.TMT6;
            var create_methods = new CreateMethods();

            var linear_trap = create_methods.GetSkylineCommands("out", p);
            p.Analyzer.Value = (int)InstTimeUtils.AnalyzerType.Orbitrap;
            var orbitrap = create_methods.GetSkylineCommands("out", p);

            Assert.Equal(new[] { "--in=\"doc.sky\"", "--out=\"out.sky\"" }, linear_trap.Take(2));
            Assert.Equal("--save", linear_trap.Last());
            Assert.Contains("--tran-product-add-special-ion=\"TMT-127L\"", linear_trap);
            Assert.DoesNotContain("--tran-product-add-special-ion=\"TMT-127H\"", linear_trap);
            Assert.Contains("--tran-product-add-special-ion=\"TMT-127H\"", orbitrap);
            Assert.Contains("--full-scan-product-analyzer=orbitrap", orbitrap);
        }

        /// <summary>
        /// A TMT mass in a sequence is read with a '.' decimal point whatever the system's culture.
        /// </summary>
        [Fact]
        public void Modifications_ParseTheirMassesInAnyCulture()
        {
            CommaDecimal.Run(() =>
            {
                var checker = new TMTTransitionChecker("PEPT[+229.2]IDEK");
                Assert.Equal(ModificationUtils.ModType.TMT6, checker.TMTModType);
                Assert.Equal(ModificationUtils.ModType.TMT6, checker.TransitionContainsTMT("b4"));
                Assert.Equal(ModificationUtils.ModType.Unknown, checker.TransitionContainsTMT("b3"));
            });
        }

        /// <summary>
        /// The alignment options file may hold blank lines and comments.
        /// </summary>
        [Fact]
        public void AlignmentSettings_SkipBlankLinesAndComments()
        {
            var p = AssayData.MakeParams();
            p.ApexLCPeakWidthSec = 15;
            var shipped = ResourceConstants.RTAlignConstantsFile;
            try
            {
                ResourceConstants.RTAlignConstantsFile = _data.Write("options.txt", "// options\n\n-d 0.5 // bin\n-p 0\n-l 9\n\n-h 0\n-e 1\n-m 4\n");
                var control_params = AlignmentManagement.LoadRTAlignParametersFromFile(p);
                Assert.Equal(0.5f, control_params.ExtractStepSizeDa);
                Assert.Equal(4f, control_params.MinimumIsolationWidth);
                Assert.Equal(3f, control_params.DeltaTimeSec);
            }
            finally
            {
                ResourceConstants.RTAlignConstantsFile = shipped;
            }
        }

        /// <summary>
        /// As a Skyline external tool the program starts with the report, the connection and the
        /// document, paths split at their spaces.
        /// </summary>
        [Fact]
        public void StartArguments_JoinThePathsAroundTheConnection()
        {
            var args = new ParseSkylineArgs().Parse(new[] { "C:\\my", "report.csv", "connection-1", "D:\\my", "assay.sky" });

            Assert.Equal("C:\\my report.csv", args.ReportPath);
            Assert.Equal("connection-1", args.SkylineConnection);
            Assert.Equal("D:\\my assay.sky", args.SkylinePath);
            Assert.Throws<ArgumentException>(() => new ParseSkylineArgs().Parse(new[] { "report.csv" }));
        }

        /// <summary>
        /// A batch file that can't be written stops the run instead of running an older one.
        /// </summary>
        [Fact]
        public void SkylineCommandLine_StopsWhenTheBatchFileCannotBeWritten()
        {
            var args = new SkylineCommandLineArgs()
            {
                BatchCommands = new List<string> { "--save" },
                BatchFilePath = _data.Dir,
                SkylineRunnerPath = _data.Write("runner.exe", ""),
            };

            Assert.Throws<ApplicationException>(() => SkylineCommandLine.Run(args));
        }
    }
}
