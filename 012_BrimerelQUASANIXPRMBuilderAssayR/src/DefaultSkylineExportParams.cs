/*
 * Default settings for a Skyline export, held as settable properties with initial values. Lists
 * such as charges and ion types are kept as comma-separated strings, and some values carry their
 * unit inside the text, such as "0.5mz". Callers can override any property after construction.
 */
namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public class DefaultSkylineExportParams
    {
        public string TransPrecursorIonCharges { get; set; } = "2,3";

        public string TransProductIonCharges { get; set; } = "1,2";

        public double ImportSearchCutoffScore { get; set; } = 0.01;

        public string TransProductIonTypes { get; set; } = "y,b";

        public string TransProductStartIon { get; set; } = "ion 2";

        public string TransProductEndIon { get; set; } = "last ion";

        public string LibraryMatchTolerance { get; set; } = "0.5mz";

        public string LibraryPickProductIons { get; set; } = "none";

        public string FullScanPrecursorIsotopes { get; set; } = "None";

        public string FullScanPrecursorAnalyzer { get; set; } = "none";

        public string FullScanAcquisitionMethod { get; set; } = "PRM";

        public string FullScanProductAnalyzer { get; set; } = "qit";

        public double FullScanProductRes { get; set; } = 0.5;

        public double FullScanProductResMZ { get; set; } = 200;

        public string FullScanRTFilter { get; set; } = "ms2_ids";

        public double FullScanRTFilterTolerance { get; set; } = 2.0;

        public double InstrumentMethodMZTolerance { get; set; } = 0.0001;

        public double InstrumentMinMZ { get; set; } = 40.0;

        public double InstrumentMaxMZ { get; set; } = 1500.0;
    }
}
