/*
 * Carries the default Skyline command-line settings that Importer.Execute loads from
 * skyline_default_params.json in Resources. Each property is written into the first batch as the
 * value of one flag, such as --tran-precursor-ion-charges.
 */
namespace Brimerel.QUASANIX.PRMBuilder.SurveyResultsImporter
{
    public class DefaultSkylineParams
    {
        /// <summary>
        /// Comma-separated lists are passed through as they are; for example, "2,3" becomes
        /// --tran-precursor-ion-charges=2,3.
        /// </summary>
        public string TransPrecursorIonCharges { get; set; } = "2,3";
        public string TransProductIonCharges { get; set; } = "1,2";
        /// <summary>
        /// Importer writes the double properties with the invariant culture, so 0.01 stays "0.01"
        /// even under a locale that uses a decimal comma.
        /// </summary>
        public double ImportSearchCutoffScore { get; set; } = 0.01;
        public string TransProductIonTypes { get; set; } = "y,b";
        /// <summary>
        /// Values with spaces, such as "ion 2" and "last ion", are wrapped in quotes on the command
        /// line.
        /// </summary>
        public string TransProductStartIon { get; set; } = "ion 2";
        public string TransProductEndIon { get; set; } = "last ion";
        public string LibraryMatchTolerance { get; set; } = "0.5mz";
        public string LibraryPickProductIons { get; set; } = "all_plus";
        public int LibraryProductIons { get; set; } = 12;
        public int LibraryMinProductIons { get; set; } = 3;
        public string FullScanPrecursorIsotopes { get; set; } = "None";
        public string FullScanPrecursorAnalyzer { get; set; } = "none";
        public string FullScanAcquisitionMethod { get; set; } = "DIA";
        public string FullScanIsolationScheme { get; set; } = "400to1000by1";
        public string FullScanProductAnalyzer { get; set; } = "qit";
        public double FullScanProductRes { get; set; } = 0.5;
        public string FullScanRTFilter { get; set; } = "ms2_ids";
        public double FullScanRTFilterTolerance { get; set; } = 0.35;
        public double InstrumentMethodMZTolerance { get; set; } = 0.0001;
        public double InstrumentMinMZ { get; set; } = 40;
        public double InstrumentMaxMZ { get; set; } = 1500;
        public string AssociateProteinsSharedPeptides { get; set; } = "Removed";
    }
}
