#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

#endregion

namespace Brimerel.QUASANIX.Common
{
	/// <summary>
	/// Extensions utility class.  Add additional extension methods here as needed.
	/// </summary>
	public static class Extensions
	{
		/// <summary>
		/// Constants
		/// </summary>
		private const double Proton = 1.007276466812;

		/// <summary>
		/// Returns the first count items of the list, padding with repeating of the passed default if needed
		/// </summary>
		/// <typeparam name="T">Type of list</typeparam>
		/// <param name="list">list to extend</param>
		/// <param name="count">number of items to extend to after take</param>
		/// <param name="defaultValue">value to pad to end of list with</param>
		/// <returns>The first count items of the list, padding with repeating of the passed default if needed</returns>
		public static IEnumerable<T> TakeOrDefault<T>(this IEnumerable<T> list, int count, T defaultValue) => list
            .Concat(Enumerable.Repeat(defaultValue, count))
            .Take(count);

        /// <summary>
        /// Returns the first count items of the list, padding with repeating of the passed default if needed
        /// </summary>
        /// <typeparam name="T">Type of list</typeparam>
        /// <param name="list">list to extend</param>
        /// <param name="count">number of items to extend to after take</param>
        /// <param name="defaultFactory">method to calls to get the item to add to the padding</param>
        /// <returns>The first count items of the list, padding with repeating of the passed default if needed</returns>
        public static IEnumerable<T> TakeOrDefault<T>(this IEnumerable<T> list, int count, Func<T> defaultFactory) => list
            .Concat(Enumerable.Range(0, count).Select(i => defaultFactory())) // Range isn't evaluated unless we need it
            .Take(count);

        /// <summary>
        /// Splits array into two arrays
        /// </summary>
        /// <typeparam name="T">Type of array</typeparam>
        /// <param name="array">Array to split</param>
        /// <param name="index">Index at which to split</param>
        /// <param name="first">First part of split</param>
        /// <param name="second">Second part of split</param>
        public static void Split<T>(this T[] array, int index, out T[] first, out T[] second)
        {
            // An index past the end puts the whole array in first and leaves second empty. A
            // negative index does the reverse. Both outputs are new arrays.
            first = array.Take(index).ToArray();
            second = array.Skip(index).ToArray();
        }

        /// <summary>
        /// Allows for obtaining a subarray for an existing array.
        /// </summary>
        /// <typeparam name="T">The type of the array</typeparam>
        /// <param name="data">The array</param>
        /// <param name="index">Starting index</param>
        /// <param name="length">length of the subarray</param>
        /// <returns>Subarray from given array</returns>
        public static T[] SubArray<T>(this T[] data, int index, int length)
        {
            var subArray = new T[length];
            // Array.Copy throws ArgumentException when index plus length runs past the end of
            // data.
            Array.Copy(data, index, subArray, 0, length);

            return subArray;
        }

        /// <summary>
        /// Returns the title case of the specified string.
        /// </summary>
        /// <param name="s">The string that requires conversion to title case.</param>
        public static string ToTitleCase(this string s)
        {
            // Lowercasing first matters because TextInfo.ToTitleCase leaves all-capital words
            // unchanged: "HELLO WORLD" becomes "Hello World". The result depends on the current
            // culture, and a null s throws.
            return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(s.ToLower());
        }

        /// <summary>
        /// T is meant to be an enum, and the member is found by its ToString name. A value with no
        /// single named member, such as an undefined number or a combination of flags, makes
        /// GetMember return an empty array, so [0] throws. A member without a Description returns
        /// its name.
        /// </summary>
        public static string GetDescription<T>(this T enumVal)
        {
            var attributes = typeof(T).GetMember(enumVal.ToString())[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length == 0)
            {
                return enumVal.ToString();
            }
            else
            {
                return ((System.ComponentModel.DescriptionAttribute)attributes[0]).Description;
            }
        }

        /// <summary>
        /// Returns the corresponding mass for this mz value
        /// </summary>
        /// <param name="mz">mz to calculate mass for</param>
        /// <param name="charge">charge state that this mz value corresponds to</param>
        /// <returns>The corresponding mass for the given mz and charge</returns>
        public static double ToMass(this double mz, int charge = 1)
        {
            // Zero is rejected up front, even though this method does not divide.
            if (charge == 0)
            {
                throw new DivideByZeroException("Charge cannot be zero");
            }

            // For a negative charge the lost protons are added back. With mz 500, charge 2 gives
            // 1000 - 2.014553 = 997.985447, and charge -1 gives 501.007276.
            double mass = Math.Abs(charge) * mz
                - charge * Proton;

            return mass;
        }

        /// <summary>
        /// Returns the corresponding mz for this mass
        /// </summary>
        /// <param name="mass">mass to calculate mz for</param>
        /// <param name="charge">charge state to calculate mz for</param>
        /// <returns>The corresponding mz for</returns>
        public static double ToMz(this double mass, int charge = 1)
        {
            if (charge == 0)
            {
                throw new DivideByZeroException("Charge cannot be zero");
            }

            // This is the inverse of ToMass: 997.985447 at charge 2 gives 498.992724 + 1.007276 =
            // 500.
            double mz = mass / Math.Abs(charge) + Math.Sign(charge) * Proton;

            return mz;
        }

        /// <summary>
        /// Returns the PPM error for this experimental mass relative to theoretical
        /// </summary>
        /// <param name="experimentalMass">experimental mass used as numerator</param>
        /// <param name="theoreticalMass">theoretical mass used as denominator</param>
        /// <returns>The PPM error for this experimental mass relative to theoretical.</returns>
        public static double ToPPM(this double experimentalMass, double theoreticalMass)
        {
            // 500.001 against 500 gives 2 ppm. A theoretical mass of 0 gives infinity or NaN
            // rather than an exception.
            return ((experimentalMass - theoreticalMass) / theoreticalMass) * 1e6;
        }
    }
}
