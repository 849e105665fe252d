/*
 * Compresses a float signal with an orthonormal multi-level Haar wavelet transform, after
 * zero-padding it to a power of two. The constructor fixes the padded size, the output size, and
 * where in the transformed buffer the kept coefficients start. Compress then runs haar_level
 * in-place pairwise passes and copies averages, details or both into a new array of that size.
 */
using Accord.Math;
using System;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public class HaarTransform
    {
        float[] padded_input;
        float[] averages;
        float[] details;
        int haar_level;
        HaarType haar_type;
        int copy_offset;
        int padded_input_size;
        int output_size;

        public int OutputSize
        {
            get
            {
                return output_size;
            }
        }
        float sqrt2 = (float)Math.Sqrt(2);
        public HaarTransform(int inputSize, int haarLevel, HaarType haarType)
        {
            padded_input_size = HaarUtilities.NextPowerOfTwo(inputSize);
            padded_input = Accord.Math.Vector.Create<float>(padded_input_size, 0);
            haar_level = haarLevel;
            haar_type = haarType;
            // Example: 1000 input samples pad to 1024. A haar level of 3 gives 2^2 = 4 output
            // values, or 8 for AveragesAndDetails, while a level of 0 or less keeps all 1024.
            output_size = haar_level <= 0 ? padded_input_size : (int)Math.Pow(2, Math.Max(0, haar_level - 1));
            if (output_size > padded_input_size)
            {
                throw new ArgumentOutOfRangeException(string.Format("Haar level {0} gives output size {1} > padded input size {2}", haar_level, output_size, padded_input_size));
            }
            if (haar_level > 0 && haar_type == HaarType.AveragesAndDetails)
            {
                output_size *= 2;
            }
            averages = Accord.Math.Vector.Create<float>(padded_input_size / 2, 0);
            details = Accord.Math.Vector.Create<float>(padded_input_size / 2, 0);
            // For Details, the copy starts at the last level's detail block. In the example above
            // padded_input_size >> 3 is 128, so coefficients are read from index 128 onward.
            copy_offset = haar_type == HaarType.Details ? Math.Max(output_size, padded_input_size >> haar_level) : 0;
        }

        public float[] Compress(float[] input)
        {
            float[] compressed = Accord.Math.Vector.Create<float>(output_size, 0);

            // When the input length is already a power of two, padded_input becomes the caller's
            // array. The in-place passes below then overwrite the input, and level 0 returns that
            // same array.
            HaarUtilities.PadVectorToNextPowerOfTwo(input, ref padded_input);


            if (haar_level <= 0)
            {
                return padded_input;
            }
            if (output_size >= padded_input.Rows())
            {
                throw new ArgumentException(string.Format("Cannot compress data of size {0} to size {1}", input.Rows(), output_size));
            }

            float sqrt2_multiplier = 1;

            int vec_size = padded_input_size;

            for (int iCompressionLevel = 0; iCompressionLevel < haar_level; iCompressionLevel++)
            {
                int next_level = 0;
                for (int left = 0, next = 0; left < vec_size; next++)
                {
                    next_level = left + 1;

                    averages[next] = padded_input[left] + padded_input[next_level];
                    details[next] = padded_input[left] - padded_input[next_level];
                    left += 2;
                }
                // After k passes the multiplier is 2^(−k/2), which turns the accumulated pair sums
                // and differences into orthonormal coefficients. Details are scaled as they are
                // written, and the remaining averages are scaled once after the loop.
                sqrt2_multiplier /= sqrt2;

                int new_size = vec_size >> 1;

                for (int i = 0; i < new_size; i++)
                {
                    padded_input[i] = averages[i];
                    padded_input[i + new_size] = details[i] * sqrt2_multiplier;
                }
                vec_size = new_size;
            }
            for (int i = 0; i < vec_size; i++)
            {
                padded_input[i] *= sqrt2_multiplier;
            }
            // The Details type reads from output_size onward, or from the end of the remaining
            // averages if they are longer; AveragesAndDetails takes its second half from that same point.
            int half = haar_type == HaarType.AveragesAndDetails ? output_size / 2 : output_size;
            for (int i = 0; i < output_size; i++)
            {
                compressed[i] = i < half ? padded_input[i + copy_offset] : padded_input[i - half + Math.Max(half, vec_size)];
            }
            return compressed;
        }
    }
}
