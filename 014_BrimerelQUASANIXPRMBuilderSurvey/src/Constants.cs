using System;

namespace Brimerel.QUASANIX.PRMBuilder.SurveyResultsImporter
{
    public static class Constants
    {
        /// <summary>
        /// BaseDirectory normally ends with a separator, so the leading backslash doubles it, which
        /// Windows path handling tolerates.
        /// </summary>
        public static string ResourcePath { get; } = AppDomain.CurrentDomain.BaseDirectory + @"\Resources";

    }
}
