/*
 * Computes the Adler-32 checksum of a byte array, continuing from an earlier checksum passed as
 * adler. Calculate splits that value into two running sums, walks the buffer in chunks of at most
 * NMAX bytes and reduces both sums modulo BASE after each chunk. Within a chunk, 16-byte blocks go
 * through Do16, which unrolls into Do8, Do4, Do2 and Do1, and any leftover bytes are added one at
 * a time.
 */
using System.Runtime.CompilerServices;

namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// Class that computes the Adler32 checksum
    /// </summary>
    public static class Adler32
    {
        /// <summary>
        /// Maximum prime that fits into a 16-bit unsigned
        /// </summary>
        private const long BASE = 65521;

        /// <summary>
        /// The largest n such that 255n(n+1)/2 + (n+1)(BASE-1) <= 2^32-1
        /// </summary>
        private const long NMAX = 5552;

        /// <summary>
        /// Calculates checksum for the given buffer and adler initial value
        /// </summary>
        public static unsafe long Calculate(byte[] buffer, long adler = 1)
        {
            // A null buffer returns 1 whatever adler was passed in.
            if (buffer == null) return 1;

            // The low 16 bits of adler hold the byte sum a and the high 16 bits hold the
            // sum-of-sums b; the default adler of 1 gives a = 1, b = 0.
            long a = adler & 0xffff;
            long b = (adler >> 16) & 0xffff;
            long k;
            long n = buffer.Length;

            fixed (byte* bufferPtr = buffer)
            {
                var ptr = bufferPtr;
                while (n > 0)
                {
                    // Capping the chunk at NMAX bytes keeps both sums within the bound stated for
                    // NMAX before each modulo reduction.
                    k = n < NMAX ? n : NMAX;
                    n -= k;


                    while (k >= 16)
                    {
                        Do16(ptr, ref a, ref b);
                        ptr += 16;

                        k -= 16;
                    }

                    // Handles the 0 to 15 bytes left in this chunk after the 16-byte blocks.
                    if (k != 0)
                    {
                        do
                        {
                            a += *ptr++;
                            b += a;
                        } while (--k != 0);
                    }

                    a %= BASE;
                    b %= BASE;
                }
            }

            // For buffer {1} with adler 1, a = 2 and b = 2, so the result is 0x00020002 (131074).
            return (b << 16) | a;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static unsafe void Do1(byte* buffer, int index, ref long s1, ref long s2)
        {
            s1 += buffer[index];
            s2 += s1;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static unsafe void Do2(byte* buffer, int index, ref long s1, ref long s2)
        {
            Do1(buffer, index, ref s1, ref s2);
            Do1(buffer, index + 1, ref s1, ref s2);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static unsafe void Do4(byte* buffer, int index, ref long s1, ref long s2)
        {
            Do2(buffer, index, ref s1, ref s2);
            Do2(buffer, index + 2, ref s1, ref s2);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static unsafe void Do8(byte* buffer, int index, ref long s1, ref long s2)
        {
            Do4(buffer, index, ref s1, ref s2);
            Do4(buffer, index + 4, ref s1, ref s2);
        }

        /// <summary>
        /// Adds bytes buffer[0] to buffer[15] in order; the caller moves the pointer forward by 16
        /// afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static unsafe void Do16(byte* buffer, ref long s1, ref long s2)
        {
            Do8(buffer, 0, ref s1, ref s2);
            Do8(buffer, 8, ref s1, ref s2);
        }
    }
}
