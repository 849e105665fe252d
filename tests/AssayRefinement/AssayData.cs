using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimerel.QUASANIX.Common.SignalProcessing;
using Brimerel.QUASANIX.PRMBuilder.AssayRefinement;

namespace QUASANIX.Tests.AssayRefinement
{
    /// <summary>
    /// Precursors, refinement settings and files for the 012 tests. The settings are the program's
    /// saved user settings, so each test sets every value it relies on.
    /// </summary>
    public sealed class AssayData : IDisposable
    {
        public string Dir { get; } = Directory.CreateTempSubdirectory("assay").FullName;

        public void Dispose()
        {
            Directory.Delete(Dir, true);
        }

        public string Path(string name) => System.IO.Path.Combine(Dir, name);

        public string Write(string name, string text)
        {
            File.WriteAllText(Path(name), text);
            return Path(name);
        }

        /// <summary>
        /// Thresholds that pass every transition made here, the linear trap, MS2, 2 min windows
        /// and a 3 s cycle (30 s peaks at 10 points).
        /// </summary>
        public static RefinementParams MakeParams()
        {
            var p = new RefinementParams();
            p.MinAbsArea.Value = 0;
            p.MinSignalToBackground.Value = 0;
            p.MinRelativeArea.Value = 0;
            p.MinTimeCorrelation.Value = 0;
            p.RangeLCPeakWidthSec.Value = "0-100";
            p.RangeRetentionTimeMin.Value = "0-100";
            p.MinGoodTransitions.Value = 2;
            p.IsAcceptAllPrecursors.Value = false;
            p.IsSingleChargePerPeptide.Value = false;
            p.Analyzer.Value = (int)InstTimeUtils.AnalyzerType.LinearTrap;
            p.AcquisitionType.Value = (int)InstTimeUtils.AcquisitionType.MS2;
            p.ScanRate.Value = (int)InstTimeUtils.ScanRate.SR125KDaSec;
            p.Resolution.Value = (int)InstTimeUtils.Resolution.Res15k;
            p.ScanRange.Value = "200-1500";
            p.IsOptimizedScanRange.Value = false;
            p.MinDwellTimeMsec.Value = 1;
            p.MaxNumberTransitions.Value = 10;
            p.MaxPeptidesPerProtein.Value = 5;
            p.LCPeakWidthSec.Value = 30;
            p.PointsPerPeak.Value = 10;
            p.AcquisitionWindowMin.Value = 2;
            p.IsAbsoluteQuan.Value = false;
            p.IsOptimizeAcquisitionWidths.Value = false;
            p.OutputBaseName.Value = "";
            p.EndTimeMin = 60;
            p.UpdateVariableParams();
            return p;
        }

        public static readonly string[] HEADER =
        {
            "File Name", "Peptide Modified Sequence", "Molecule", "Precursor Mz", "Precursor Charge", "Isotope Label Type",
            "Molecule List", "Product Mz", "Fragment Ion", "Product Charge", "Retention Time", "Area", "Height", "Background",
            "Shape Correlation", "Raw Times", "Raw Intensities", "Fwhm", "Library Ion Mobility Value", "Molecule List Locator",
            "Precursor Locator", "Transition Locator",
        };

        /// <summary>
        /// A report row under HEADER.
        /// </summary>
        public static string ReportRow(string file, string peptide, double mz, string protein, double product_mz, string ion, double area)
        {
            // Five points around 10.2 min; Fwhm is in minutes.
            return string.Join(",", file, peptide, "", mz, 2, "light", protein, product_mz, ion, 1, 10.2, area, area / 2, 10, 0.9,
                "\"10,10.1,10.2,10.3,10.4\"", $"\"0,{area / 4},{area / 2},{area / 4},0\"", 0.1, "#N/A", protein, $"{protein}/{peptide}", $"{peptide}/{ion}");
        }

        /// <summary>
        /// A transition whose chromatogram is five points around rt_min.
        /// </summary>
        public static Transition MakeTransition(string compound, double precursor_mz, string protein, double product_mz, double rt_min,
            double area, double corr = 0.9, string fragment = "y5", string label = "light", int z = 2, string file = "run1.raw")
        {
            var times = Enumerable.Range(-2, 5).Select(i => rt_min + i * 0.1).ToArray();
            var intensities = new[] { 0.0, area / 4, area / 2, area / 4, 0.0 };
            return new Transition(file, compound, precursor_mz, z, label, protein, product_mz, fragment, 1, rt_min, area,
                area / 2, 10, corr, times, intensities, 10, ModificationUtils.ModType.Unknown, Report.INVALID_FAIMS_CV,
                protein, $"{protein}/{compound}", $"{compound}/{fragment}");
        }

        /// <summary>
        /// A precursor with one transition per area, at product m/z 500, 600, ...
        /// </summary>
        public static Precursor MakePrecursor(string compound, double mz, string protein, double rt_min, params double[] areas)
        {
            var precursor = new Precursor(compound, mz, 2, Report.INVALID_FAIMS_CV, IsotopeLabelType.Light);
            for (int i = 0; i < areas.Length; i++)
            {
                precursor.AddTransition(MakeTransition(compound, mz, protein, 500 + 100 * i, rt_min, areas[i], fragment: $"y{i + 4}"));
            }
            return precursor;
        }

        /// <summary>
        /// The precursor with its metrics, as the report load leaves it.
        /// </summary>
        public static Precursor WithMetrics(Precursor precursor, RefinementParams p)
        {
            var by_name = new Dictionary<string, Dictionary<string, Precursor>> { { precursor.UniqueName, new Dictionary<string, Precursor> { { precursor.FileName, precursor } } } };
            return Metrics.ReducePrecursorsToBestPerPrecCharge(by_name, p).Single();
        }
    }
}
