#region Using Directives

using System;

#endregion

namespace Brimerel.QUASANIX.Common.Utils
{
    public static class DateTimeUtils
    {
        /// <summary>
        /// Reutrns the later of the passed dates
        /// </summary>
        /// <param name="d1">First date to compare</param>
        /// <param name="d2">Second date to compare</param>
        /// <returns>The later of the passed dates</returns>
        public static DateTime Max(DateTime d1, DateTime d2)
        {
            // DateTime comparison uses ticks only and ignores Kind, so UTC and local times compare
            // by their raw values. When the dates are equal, Max and Min both return d2.
            return d1 > d2 ? d1 : d2;
        }

        /// <summary>
        /// Returns the earlier of the passed dates
        /// </summary>
        /// <param name="d1">First date to compare</param>
        /// <param name="d2">Second date to compare</param>
        /// <returns>The earlier of the passed dates</returns>
        public static DateTime Min(DateTime d1, DateTime d2)
        {
            return d1 < d2 ? d1 : d2;
        }
    }
}
