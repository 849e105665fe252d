using System;
using Accord.Math;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public static class InterpolationUtilities
    {
        public static int GetUpperIndex(float[] input, float desired_x)
        {
            // OK.  The rules here:
            // upper_index must be in the interval [0, len]
            // lower_index must be in the interval [-1, len - 1]

            // index(0) <= desired_x
            // index(len-1) >= desired_x

            int len = input.Rows();
            int upper_index = Utilities.BinarySearch(desired_x, input);

            while (upper_index < len && input[upper_index] < desired_x)
            {
                upper_index++;
            }

            // Clamped to len - 1, so a target above the last x gives the last index.
            return Math.Min(upper_index, len - 1);
        }

        public static int GetLowerIndex(float[] input, float desired_x)
        {
            int lower_index = Utilities.BinarySearch(desired_x, input);

            while (lower_index >= 0 && input[lower_index] > desired_x)
            {
                lower_index--;
            }

            // Clamped to 0, so a target below the first x gives index 0 and the interpolation
            // falls back to the edge value.
            return Math.Max(lower_index, 0);
        }
    }
}
