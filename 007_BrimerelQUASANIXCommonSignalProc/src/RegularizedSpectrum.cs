using System;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    /// <summary>
    /// structure for a spectrum that has no gaps ( regular ) 
    /// Needed for constant identification & quant in their current form
    /// A simple class for holding Masses and Intensities as returned by
    /// raw file reader and brainsight object model API, thus
    /// avoiding templating and generics.
    /// </summary>
    public class RegularizedSpectrum
    {
        /// <summary>
        /// Masses and Intensities are parallel arrays with equal length and matching indices; Size
        /// is taken from Masses.
        /// </summary>
        public float[] Masses;
        public float[] Intensities;
        /// <summary>
        /// House-keeping convenience
        /// </summary>
        public int Size { get { return Masses.Length; } }            
        /// <summary>
        /// Create blank regular spectrum
        /// </summary>
        /// <param name="size"></param>
        /// <param name="first_mass"></param>
        /// <param name="extract_step_size_da"></param>
        public RegularizedSpectrum(int size, float first_mass, float extract_step_size_da)
        {
            // The axis is evenly spaced from first_mass. For example, size 4, first 100 and step
            // 0.5 gives 100, 100.5, 101 and 101.5. Intensities start at 0 so that peaks can be
            // added into them.
            Masses = new float[size];
            Intensities = new float[size];
            for ( int i = 0;i<size;i++)
            {
                Masses[i] = first_mass + (i * extract_step_size_da);
                Intensities[i] = 0;
            }
        }
        public RegularizedSpectrum(float[] masses, float[] intensities)
        {
            // The given arrays are kept by reference, not copied, so later edits by the caller
            // show up here.
            Masses = masses;
            Intensities = intensities;
            // The fields are assigned before the length check, but the constructor still throws
            // when the two lengths differ.
            if (masses.Length != intensities.Length)
                throw new ArgumentException(String.Format("Length of Masses {0} != Length of Intensities {1}", masses.Length, intensities.Length));
        }
    }
}
