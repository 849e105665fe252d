/*
 * Equality comparer that treats two floats as equal when they round to the same value at a fixed
 * number of decimal digits.
 */
using System;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
	public sealed class FloatEqualityComparer: EqualityComparer<float>
	{
        // restrict number of digits considered toward equality to avoid issues diff(0.2-0.3) vs 0.8-0.9
        private int _round_digits;
        public FloatEqualityComparer(int digits)
        {
            _round_digits = digits;
        }

		public override bool Equals(float x, float y)
		{
			return GetEquatable(x) == GetEquatable(y);
		}

		/// <summary>
		/// Hashing the rounded value keeps floats that compare equal in the same hash bucket.
		/// </summary>
		public override int GetHashCode(float f)
		{
			return GetEquatable(f).GetHashCode();
		}

		private float GetEquatable(float f)
		{
			return (float)Math.Round(f, _round_digits);
		}
	}

}
