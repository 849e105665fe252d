/*
 * Builds paths to files in a Resources folder beside the application's base directory and holds
 * fixed retention-time alignment values. GetSkylineExportParams reads the analyzer chosen in
 * RefinementParams and returns the Skyline export parameters JSON path mapped to it.
 */
using System;
using System.Collections.Generic;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public static class ResourceConstants
    {
        /// <summary>
        /// Directory ends with a separator, so the file names below are joined by plain string
        /// concatenation.
        /// </summary>
        public static string Directory = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources") + System.IO.Path.DirectorySeparatorChar;
        /// <summary>
        /// Static field initializers run in textual order, so Directory must stay declared above
        /// this map and RTAlignConstantsFile.
        /// </summary>
        private static Dictionary<InstTimeUtils.AnalyzerType, String> _analyzer_to_sky_export_params = new Dictionary<InstTimeUtils.AnalyzerType, String>
            {
                { InstTimeUtils.AnalyzerType.LinearTrap, Directory + "skyline_default_params_th.json"      },
                { InstTimeUtils.AnalyzerType.Astral,   Directory + "skyline_default_params_astral.json"  },
                { InstTimeUtils.AnalyzerType.Orbitrap, Directory + "skyline_default_params_ot.json"      },
                { InstTimeUtils.AnalyzerType.Triple,   Directory + "skyline_default_params_qqq.json"     },
            };

        public static string GetSkylineExportParams(RefinementParams refinement_params)
        {
            var analyzer = refinement_params.GetAnalyzerType();

            // Checking first turns an unmapped analyzer into an ArgumentException that names the
            // raw dropdown value, instead of a KeyNotFoundException from the indexer.
            if (!_analyzer_to_sky_export_params.ContainsKey(analyzer))
            {
                throw new ArgumentException(string.Format("Analyzer Type {0} does not have a Skyline Export parameters file defined", refinement_params.Analyzer.Value));
            }
            return _analyzer_to_sky_export_params[analyzer];
        }


        public const float ALIGNMENT_POINTS_PER_PEAK = 5.0f;

        public const double AlignmentFirstMass = 200.0;
        public const double AlignmentLastMass = 1000.0;
        public const double AlignmentIsolationWidth = 50.0;

        public static string RTAlignConstantsFile = Directory + "combine_multiple_files_template.txt";
    }

}
