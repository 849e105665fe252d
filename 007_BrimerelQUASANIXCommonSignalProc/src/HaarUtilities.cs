/*
 * Helpers that round a length up to a power of two and zero-pad a vector to that length with its
 * data centred.
 */
using Accord.Math;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public static class HaarUtilities
    {
        /// <summary>
        /// Sets every bit below the highest set bit of v−1, then adds one: 1000 becomes 1024, 1024
        /// stays 1024, and 0 returns 0.
        /// </summary>
        public static int NextPowerOfTwo(int v)
        {
            v--;
            v |= v >> 1;
            v |= v >> 2;
            v |= v >> 4;
            v |= v >> 8;
            v |= v >> 16;
            v++;
            return v;
        }

        public static void PadVectorToNextPowerOfTwo(float[] input_vec, ref float[] padded_vec)
        {
            int input_size = input_vec.Rows();
            int new_size = NextPowerOfTwo(input_size);
            int size_diff = new_size - input_size;
            if (size_diff == 0)
            {
                padded_vec = input_vec;
                return;
            }
            // Padding is split with any odd zero at the end, so 5 samples pad to 8 with one zero
            // before the data and two after.
            int offset_to_start = size_diff / 2;

            padded_vec = Accord.Math.Vector.Zeros<float>(new_size);

            int i = 0;
            int j = offset_to_start;
            while (i < input_size)
            {
                padded_vec[j] = input_vec[i];
                ++i;
                ++j;
            }
        }
    }
}
