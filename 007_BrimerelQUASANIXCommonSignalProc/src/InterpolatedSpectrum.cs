/*
 * Interpolated spectrum tied to a grid position. Equality, hashing and ordering all use GridIndex
 * alone, so two instances at the same index compare equal whatever their times or spectra.
 */
using System;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public class InterpolatedSpectrum : IComparable
    {
        /// <summary>
        /// A null argument sorts before this instance; any other object that is not an
        /// InterpolatedSpectrum throws.
        /// </summary>
        public int CompareTo(Object obj)
        {
            if (obj == null) return 1;

            InterpolatedSpectrum other = obj as InterpolatedSpectrum;

            if (other == (InterpolatedSpectrum)null)
            {
                throw new ArgumentException("Other object is not an InterpolatedScan");
            }

            return this.GridIndex.CompareTo(other.GridIndex);
        }

        /// <summary>
        /// Handles null on either side without calling Equals on a null reference; otherwise it
        /// defers to Equals.
        /// </summary>
        public static bool operator ==(InterpolatedSpectrum a1, InterpolatedSpectrum a2)
        {
            if (ReferenceEquals(a1, null))
            {
                return ReferenceEquals(a2, null);
            }

            return a1.Equals(a2);
        }

        public static bool operator !=(InterpolatedSpectrum a1, InterpolatedSpectrum a2)
        {
            return !(a1 == a2);
        }

        public override bool Equals(object obj)
        {
            // An exact type match is required, so a subclass instance never equals a base
            // instance, even with the same index.
            if (ReferenceEquals(obj, null) || this.GetType() != obj.GetType())
            {
                return false;
            }

            InterpolatedSpectrum other = (InterpolatedSpectrum)obj;

            return this.GridIndex == other.GridIndex;
        }

        public override int GetHashCode()
        {
            return this.GridIndex.GetHashCode();
        }

        public int GridIndex { get; private set; } // index into the grid times

        public float GridTimeSec { get; private set; }  // gets time at grid index

        /// <summary>
        /// Stored as given, not copied, so the caller's array and this property are the same array.
        /// </summary>
        public float[] Spectrum { get; private set; } // linearized interpolation


        public InterpolatedSpectrum(int grid_index, float grid_time_sec, float[] spectrum)
        {
            GridIndex = grid_index;
            GridTimeSec = grid_time_sec;
            Spectrum = spectrum;
        }
    }
}
