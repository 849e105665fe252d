using System;
using System.Linq;
using Brimerel.QUASANIX.Glutamate;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    /// <summary>
    /// Regularize spectrum strictly in terms of masses
    /// Intepolate mass axis values (masses) from the 2 bounding mass values
    /// to determine the intensity value at the x value
    /// Algorithm:
    /// 1) Compute the resulting spectrum size and create a blank regularized spectrum
    /// 2) Loop through spectrum and determine if spectrum masses are within mass axis extents
    /// 3) If in mass axis bounds
    ///     Find 2 closest 
    /// </summary>

    public static class Regularize
    {
        /// <summary>
        /// Use this function if you just want an estimated MassAxis, typically 
        /// if you want to shove 10 zeros in an array :P
        /// </summary>
        /// <param name="first_mass"></param>
        /// <param name="last_mass"></param>
        /// <param name="extract_step_size_da"></param>
        /// <returns></returns>
        public static int ComputeRegularSpectrumSize(float first_mass,  float last_mass, float extract_step_size_da)
        {
            // Rounding up means a part step still gets a bin. For example, 100 to 101 with step
            // 0.3 gives ceil(3.33) = 4. The axis then starts at first_mass and may stop short of
            // last_mass; an exact ratio gives no point at last_mass itself.
            var  step = Math.Ceiling( ( last_mass - first_mass ) / extract_step_size_da);
            return (int)step;
        }

        /// <summary>
        /// This returns only the mass axis from a blank spectrum; the intensity array is thrown
        /// away.
        /// </summary>
        public static float[] ComputeRegularMassAxis(float first_mass, float last_mass, float extract_step_size_da)
        {
            var regularized_spectrum = new RegularizedSpectrum(ComputeRegularSpectrumSize(first_mass, last_mass, extract_step_size_da),
                                                               first_mass, extract_step_size_da);
            return regularized_spectrum.Masses;
        }

        #region Main Regularization Loop

        /// <summary>
        /// Expand the sparse/compressed spectrum to a regular discretized array of intensities at masses
        /// </summary>
        /// <param name="centroid_masses"></param> 
        /// <param name="centroid_intensities"></param>
        /// <param name="first_mass">Tis the framing mass of the raw file / Set in the method editor</param>
        /// <param name="last_mass">Tis the framing mass of the raw file / Set in the method editor</param>
        /// <param name="extract_step_size_da">T was the last param in the right hand panel of editor</param>
        /// <returns></returns>
        public static RegularizedSpectrum RegularizeCentroids(float[] centroid_masses,
                                                      float[] centroid_intensities,
                                                      float first_mass, float last_mass, float extract_step_size_da)
        {
          
            // The step must be positive, or the size would be infinite or negative and the axis
            // would not increase.
            if (extract_step_size_da <= 0) throw new ArgumentOutOfRangeException(String.Format("Stepsize must be > 0, Current it is {0}", extract_step_size_da));

            if (first_mass < 0 || (last_mass <0 || first_mass >= last_mass)) throw new ArgumentOutOfRangeException(String.Format("Masses  {0} - {1} are out of range", first_mass, last_mass));

            var output_spectrum_size = ComputeRegularSpectrumSize(            
              first_mass, last_mass, extract_step_size_da);

            // This guards against a range smaller than the float precision of the division, which
            // rounds to zero bins.
            if (output_spectrum_size <=0 ) throw new ArgumentOutOfRangeException(String.Format("Number of rows must be > 0, but is {0}", output_spectrum_size));
                
            var output_spectrum = new RegularizedSpectrum(output_spectrum_size, first_mass, extract_step_size_da);
          
            var out_spect_masses = output_spectrum.Masses;
            var row_max = (int)output_spectrum.Size - 1;
            
            var centroid_mass_count = centroid_masses.Length;
            for (int i = 0; i < centroid_mass_count; ++i)
            {
                var mass = centroid_masses[i];
                var intensity = centroid_intensities[i];
                // Peaks outside the requested range are dropped. A peak between the last axis
                // point and last_mass is still processed and goes wholly to the last point.
                if (mass < first_mass || mass > last_mass) continue;        
              
                // The search assumes the axis is sorted ascending, which the constructor
                // guarantees. It returns the last probed index, which may be the point on either
                // side of the mass.
                int index = Utilities.BinarySearch(mass, out_spect_masses);
               
                var ref_m = out_spect_masses[index]; /// Reference Mass to Measured Mass

                 int z = index - 1;                     
                // A neighbour that falls off either end gets float.MaxValue, so the in-range side
                // is chosen. At an edge with the other side also off, both deltas equal MaxValue
                // and the whole intensity goes to index.
                float backdelta = (z <0 || z > row_max) ? float.MaxValue : Math.Abs(mass - out_spect_masses[z]);
                int y = index + 1;                 
                float frontdelta = (y <0 || y > row_max) ? float.MaxValue : Math.Abs(mass - out_spect_masses[y]);
                              
                /// The front delta and the rear deltas are the same, or the peak lies past the last point
                if (backdelta == frontdelta || (y > row_max && mass > ref_m))
                {                  
                    var answer = intensity;
                    output_spectrum.Intensities[index] += answer;
                    continue;
                }

                // The nearer neighbour shares the peak. Ties are handled above by giving
                // everything to index.
                var neighbor_index = backdelta <frontdelta ? z : y;

                // This is a linear split between the two bins. For example, with step 0.5, mass
                // 100.1 and ref 100.0, the delta is 0.2, so index gets 80% and the neighbour gets
                // 20%. The total intensity is kept whenever the delta is at most one step.
                var normalized_delta_m = Math.Abs(mass - ref_m) / extract_step_size_da;

                var interp_amt = 1.0f - normalized_delta_m;

                var interp_amt_close = intensity * interp_amt;
                  
                var interp_amt_far = intensity * normalized_delta_m;                                   
                
                // Intensities are added, not set, so several peaks landing in the same bin sum
                // together.
                output_spectrum.Intensities[index] += interp_amt_close; ;
                output_spectrum.Intensities[neighbor_index] += interp_amt_far;                
            }           
            return output_spectrum;
        }       
        #endregion      
    }
}
