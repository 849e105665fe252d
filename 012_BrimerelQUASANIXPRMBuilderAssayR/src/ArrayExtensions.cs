using System;
using System.Globalization;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// Each value as a double, e.g. histogram bin counts for plotting.
        /// </summary>
        public static double[] ConvertToDoubleArray<T>(T[] values) where T : IConvertible
        {
            return Array.ConvertAll(values, x => x.ToDouble(CultureInfo.InvariantCulture));
        }
    }
}
