using System;
using System.Globalization;

namespace QUASANIX.Tests
{
    internal static class CommaDecimal
    {
        /// <summary>Runs the action with de-DE, a comma-decimal culture, as the current culture.</summary>
        public static void Run(Action action)
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                action();
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
