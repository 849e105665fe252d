/*
 * Collects the inputs for one Skyline run. These are the bundled default-parameter JSON, the
 * Skyline Runner executable, the DIA scheme file, the raw files to import, and the FASTA,
 * search-result and output paths, which are read from and written to the application settings.
 */
using Brimerel.QUASANIX.PRMBuilder.Common;
using System.Collections.Generic;
using System.IO;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.SurveyResultsImporter
{
    public class SkylineRunnerArgs
    {
        /// <summary>
        /// Passed to each settings-backed field as its save callback, and it saves all settings at
        /// once.
        /// </summary>
        private static void SaveSettings()
        {
            Properties.Settings.Default.Save();
        }
        public string DefaultParamsPath { get; }
        public SkylineRunnerPath SkylineRunnerPath { get; }
        /// <summary>
        /// Set by the caller and not backed by settings, unlike the fields below.
        /// </summary>
        public string DIASchemeFileName { get; set; }
        public UIFileName FASTAFile = new UIFileName
        (
            "FASTA File (.fasta)|*.fasta*",
            SaveSettings,
            () => Properties.Settings.Default.FASTAFile,
            x => Properties.Settings.Default.FASTAFile = x
        );
        public UIParameterWithUserSave<string> SkylineOutputPath = new UIParameterWithUserSave<string>
        (
            SaveSettings,
            () => Properties.Settings.Default.SkylineOutputPath,
            x => Properties.Settings.Default.SkylineOutputPath = x
        );
        public UIFileName PDResultFile = new UIFileName
        (
            "PDResult File (.pdResult)|*.pdResult*",
            SaveSettings,
            () => Properties.Settings.Default.PeptideSearchResultsFile,
            x => Properties.Settings.Default.PeptideSearchResultsFile = x
        );
        /// <summary>
        /// Empty by default; with no raw files, Importer runs only the document-creation batch.
        /// </summary>
        public List<string> RawFileNames { get; set; } = new List<string>();

        public SkylineRunnerArgs()
        {
            // Resolved against the program's Resources folder rather than the working directory.
            DefaultParamsPath = Path.Combine(Constants.ResourcePath, "skyline_default_params.json");
            SkylineRunnerPath = new SkylineRunnerPath("Skyline Runner (.exe)|*.exe");
            SkylineRunnerPath.CheckForProgramAndSet();
        }
    }
}
