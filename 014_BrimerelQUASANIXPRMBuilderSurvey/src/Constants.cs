using System;
using System.IO;

namespace Brimerel.QUASANIX.PRMBuilder.SurveyResultsImporter
{
    public static class Constants
    {
        /// <summary>
        /// The Resources folder beside the program, joined with the system's separator.
        /// </summary>
        public static string ResourcePath { get; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");

    }
}
