using System;
using System.Collections.Generic;
using System.Linq;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    /// <summary>
    /// Turns a profile scan, sampled on an evenly spaced mass axis, into a list of centroid masses
    /// and summed areas, using a small state machine that walks the samples once.
    /// </summary>
    public static class Centroider
    {
        // This function makes profile peak detection solid at the cost of a little resolution.  
        // Peaks are merged if the tip to tip distance is less than this amount of the peak width.  
        // Rather than measuring apexes, peaks are characterized by their centroid.  
        // The centroid will be sloppier than the apex if peak merging is not working properly.
        private const float MERGEWIDTH = 0.6f;
        // Emperically measured peak width
        private const float DEFAULT_PEAKWIDTH = 1.0f;
        // Code expects peaks to have an area of at least a tenth of a MS/MS peak measured with a gain of 1 at 1M resolution.
        private const float MINAREA = 0.1f;
        // A signal is ignored if it is below this amount after the signal is scaled for a gain of 1, amuPerSec=1
        private const float THRESHOLD = 0.001f;
        private const float MINWIDTH = 0.1f;
        private const float MAXWIDTH = 3.0f;

        /// <summary>
        /// Everything here is measured in sample indices, not in mass; the mass axis is taken as
        /// evenly spaced from the first and last mass.
        /// </summary>
        private class CentroidParams
        {
            public CentroidParams(float[] masses, float characteristic_peak_width, float injection_time_msec, bool is_prescan_spectrum)
            {
                // Needs at least two masses: with one, amuPerSample divides by zero and every
                // width derived from it becomes infinite or NaN.
                int num_masses = masses.Length;
                float m0 = masses[0];
                float lastM = masses[num_masses - 1];
                float delta_m = lastM - m0;
                this.m0 = m0;
                this.amuPerSample = delta_m / (num_masses - 1);
                // Example: a peak width of 1.0 amu with 0.05 amu per sample gives peakSamples 20,
                // mergeSamples 12, minPtsPerPeak 2 and maxPtsPerPeak 60.
                this.peakSamples = characteristic_peak_width / this.amuPerSample;
                this.mergeSamples = MERGEWIDTH * this.peakSamples;
                // Intensities are scaled to a one-second injection, so a 10 ms injection gives a
                // factor of 100; prescans are used unscaled. An injection time of zero makes this
                // factor infinite.
                this.arbScaling = is_prescan_spectrum ? 1.0f : 1000.0f / injection_time_msec;
                this.minimumScaledArea = MINAREA * this.arbScaling;
                this.scaledThreshold = THRESHOLD * this.arbScaling;
                // MINAREA is reused here as a fraction of the peak width; the floor of one point
                // keeps very narrow peaks from needing zero points.
                this.minPtsPerPeak = Math.Max(1, (int)(MINAREA * this.peakSamples));
                this.maxPtsPerPeak = (int)(MAXWIDTH * this.peakSamples);
            }
            public float amuPerSample { get; set; }
            public float m0 { get; set; }
            public float peakSamples { get; set; }
            public float mergeSamples { get; set; }
            public float arbScaling { get; set; }
            public float minimumScaledArea { get; set; }
            public float scaledThreshold { get; set; }
            public int minPtsPerPeak { get; set; }
            public int maxPtsPerPeak { get; set; }
        }
        /// <summary>
        /// Growable lists used while peaks are found; they are copied to arrays once the scan is
        /// done.
        /// </summary>
        public class CentroidSpectrumBuilder
        {
            public CentroidSpectrumBuilder()
            {
                this.Masses = new List<float>();
                this.Intensities = new List<float>();
            }
            public List<float> Masses { get; set; }
            public List<float> Intensities { get; set; }
        }
        /// <summary>
        /// Masses and Intensities are parallel arrays, and Size follows the mass array only.
        /// </summary>
        public class CentroidSpectrum
        {
            public CentroidSpectrum(CentroidSpectrumBuilder spectrum, float scan_time_min, float first_mass, float last_mass)
            {
                this.Masses = spectrum.Masses.ToArray();
                this.Intensities = spectrum.Intensities.ToArray();
                this.ScanTimeMin = scan_time_min;
                this.FirstMass = first_mass;
                this.LastMass = last_mass;
            }
            public CentroidSpectrum(float[] masses, float[] intensities, float scan_time_min, float first_mass, float last_mass)
            {
                this.Masses = masses;
                this.Intensities = intensities;
                this.ScanTimeMin = scan_time_min;
                this.FirstMass = first_mass;
                this.LastMass = last_mass;
            }
            public float[] Masses { get; set; } 
            public float[] Intensities { get; set; } 
            public int Size 
            { 
                get 
                {
                    return this.Masses.Length;
                }
            } 
            public float FirstMass { get; }
            public float LastMass { get; }
            public float ScanTimeMin { get; }
        }
        /// <summary>
        /// time is a position in samples, not in mass; StorePeak converts it. area and moment are
        /// raw intensity sums.
        /// </summary>
        private class PeakInfo
        {
            public PeakInfo(float Area, float Moment, float Width, float Time)
            {
                this.area = Area;
                this.moment = Moment;
                this.width = Width;
                this.time = Time;
            }
            public PeakInfo()
            {
                this.area = 0;
                this.moment = 0;
                this.width = 0;
                this.time = 0;
            }
            public float area { get; set; }
            public float moment { get; set; } 
            public float width { get; set; }
            public float time { get; set; }
        }
        /// <summary>
        /// Sliding window of the last four intensities, oldest in X and newest in W.
        /// </summary>
        private class Vec4
        {
            public float X { get; set; }
            public float Y { get; set; }
            public float Z { get; set; }
            public float W { get; set; }
        }

        /// <summary>
        /// Opens a peak from its first two points, weighting them by positions 1 and 2, so the
        /// moment divided by the area gives an offset in samples from just before the peak.
        /// </summary>
        private static void startPeak(Vec4 pt, PeakInfo peak)
        {
            peak.area = pt.X + pt.Y;
            peak.moment = pt.X + 2.0f * pt.Y;
            peak.width = 2;
        }
        /// <summary>
        /// Width is raised before it is used as the weight, so each new point gets the next
        /// position in the moment.
        /// </summary>
        private static void updatePeak(PeakInfo peak, float fPoint)
        {
	        ++peak.width;
	        peak.area += fPoint;
	        peak.moment += peak.width * fPoint;
        }
        /// <summary>
        /// Peaks whose scaled area is below the minimum are dropped here, after any merging, so
        /// small neighbours can still add to a larger peak.
        /// </summary>
        private static void StorePeak(PeakInfo peak, CentroidParams p, ref CentroidSpectrumBuilder spectrum)
        {
            if (peak.area >= p.minimumScaledArea)
            {
                float mass = p.m0 + peak.time * p.amuPerSample;
                spectrum.Masses.Add(mass);
                spectrum.Intensities.Add(peak.area);
            }
        }
        /// <summary>
        /// Finishes current_peak and then either keeps it pending, merges it into the pending
        /// previous_peak, or writes out previous_peak and makes current_peak pending. The objects
        /// are swapped, not copied, so both references stay live.
        /// </summary>
        private static void recordPeak(float x_pos, int pts_on_peak, CentroidParams p, ref PeakInfo current_peak, ref PeakInfo previous_peak, ref CentroidSpectrumBuilder spectrum)
        {
	        // localPeak is used to swap previous_peak and current_peak.
	        PeakInfo localPeak = new PeakInfo();

	        // x_pos is the index of the sample being processed.
	        // The peak position is corrected by pts_on_peak and the peak width, then the centroid offset
	        // computed from the moment and the area is added.
            float pos_correction_amu = x_pos - pts_on_peak - current_peak.width;
            // Area is never zero here, because a peak only opens after two points above a positive
            // threshold.
            float moment_time_amu = current_peak.moment / current_peak.area;
            current_peak.time = pos_correction_amu + moment_time_amu;
            // An area of zero means nothing is pending yet.
            if (previous_peak.area == 0)
	        {
		        // This is the first peak  
                localPeak = previous_peak;
                previous_peak = current_peak;
                current_peak = localPeak;
	        }
	        else
	        {
		        // Accumulate in previous_peak. Use a weighted average mass value.
                float peak_time_separation = current_peak.time - previous_peak.time; 
		        // Peaks closer than the merge distance, or too narrow to stand alone, are folded
		        // into the pending peak.
		        if ( peak_time_separation <= p.mergeSamples || current_peak.width < p.minPtsPerPeak ) 
		        {                 
			        // Check if the current tail of the previous peak overlaps with the head of the current peak.
                    // If the peaks are merged, give weight to the time axis position based on peak area
			        previous_peak.width += current_peak.width;	// accumulate the two peak widths
			        // This moves the time toward the new peak in proportion to its share of the
			        // combined area. Example: areas 3 and 1, 4 samples apart, move the time by 1
			        // sample. The area is added only after this, because the weight needs the old
			        // area.
			        previous_peak.time += peak_time_separation * current_peak.area / (previous_peak.area + current_peak.area); // add to the previous peak
                    previous_peak.area += current_peak.area;
		        }
		        else
		        {
			        // Save and move current peak into the previous peak slot.
                    StorePeak(previous_peak, p, ref spectrum);
                    localPeak = previous_peak;
                    previous_peak = current_peak;
                    current_peak = localPeak;
		        }
	        }
        }
        /// <summary>
        /// Returns an empty spectrum for an empty scan. The intensity array must be at least as
        /// long as the mass array. The last pending peak is written out only after the loop.
        /// </summary>
        public static CentroidSpectrum CentroidProfileSpectrum(float injection_time, float scan_time_min, float first_mass, float last_mass, float[] profile_masses, float[] profile_intensities, bool is_prescan_spectrum = false, float characteristic_peak_width = 1.0f)
        {
            if (profile_masses.Length == 0)
            {
                var builder = new CentroidSpectrumBuilder();
                return new CentroidSpectrum(builder, scan_time_min, first_mass, last_mass);
            }

            // Default values used to scale the values coming from the instrument, defined below.
            CentroidParams p = new CentroidParams(profile_masses, characteristic_peak_width, injection_time, is_prescan_spectrum);

            // Local temporary variables, always in scope.
            float fPoint;                                   // Scratch for ion intensity
            // States: 0 no peak, 1 one point seen, 2 and 3 filling the window, 4 or more inside
            // the peak. A peak still open at the end of the scan is never recorded.
            int state0 = 0;                                 // finite state machine state
            int i;                                          // number of x increments since beginning of spectrum
            Vec4 vec = new Vec4();
            PeakInfo previous_peak = new PeakInfo();        // Keeps track of 16 bytes containing peak information
            PeakInfo current_peak = new PeakInfo();         // Same
            CentroidSpectrumBuilder centroided_spectrum = new CentroidSpectrumBuilder();
            int samples = profile_masses.Length;

            for (i = 0; i < samples; i++)
            {
                // Prepare for recordPeak to call back, i.e. to output a peak.
                float x_pos = (float)i;

                fPoint = profile_intensities[i];

                switch (state0)
                {
                    case 0:	// No peak
                        if (!(fPoint > p.scaledThreshold))
                            continue;
                        state0 = 1;
                        vec.X = fPoint;
                        break;
                    case 1:	// Starting
                        if (fPoint <= p.scaledThreshold)
                        {
                            state0 = 0;
                            break;
                        }
                        vec.Y = fPoint; // add the second data point
                        startPeak(vec, current_peak);
                        state0 = 2;
                        break;
                    case 2:	// Inside first positive step
                        if (fPoint <= p.scaledThreshold) 
                        {
                            state0 = 0;
                            // state0 has just been set to zero, so recordPeak gets zero points as
                            // its offset.
                            recordPeak(x_pos, state0, p, ref current_peak, ref previous_peak, ref centroided_spectrum);
                            break;
                        }
                        vec.Z = fPoint; // initiate the window of 3.
                        updatePeak(current_peak, vec.Z); 
                        state0 = 3;
                        break;         
                    case 3:	// fill out window
                        if (fPoint <= p.scaledThreshold)
                        {
                            state0 = 0;
                            recordPeak(x_pos, state0, p, ref current_peak, ref previous_peak, ref centroided_spectrum);
                            break;
                        }
                        vec.W = fPoint;	// get the last point.  Note that all points will be checked below for a descent.
                        state0 = 4;
                        break;
                    default:	// finite state 4:  Inside of the peak
		                // Compute the regular statistics about each point maximizing chance of getting past the first "if".
		                if ( 	fPoint <= p.scaledThreshold 	// last point is below threshold.
				                || 2.0f * vec.W < fPoint            // basically a descent.  Limiting the rate of increase.
				                || current_peak.width > p.maxPtsPerPeak )	// Sometimes the threshold isn't ever reached down at the bottom of the peak,
		                {
			                // This is the first point after a peak is definitely over.  If the peak accumulation method optimizes the merging 
			                // of two overlapping peaks, a new peak will not be merged with an already signalled peak.
			                updatePeak(current_peak, vec.W);
			                // W is still in the window but has not been added yet, so it is added
			                // before the peak is closed.
			                state0 = 0;
			                // A peak also closes when it passes maxPtsPerPeak, which keeps a
			                // baseline that never drops below the threshold from becoming one
			                // endless peak.
			                recordPeak(x_pos, state0, p, ref current_peak, ref previous_peak, ref centroided_spectrum);
		                }
		                else
		                {
			                // Test for a change in the slope of ascent.  This test will detect only the top half of the peak shape since 
			                // the center of the peak must be between p.minPtsPerPeak and maxPtsPerPeak wide.  
                            // This algorithm probably works best with a factor slightly greater than two, not so critical.
			                // There can be more than one minimum because of truly co-eluting peaks.
                            // Behavior at the top of a peak is impacted by properties of this algorithm.
                            // 1.5 works better for higher density data because of slightly flatter tops, 2.0 works well most of the time.
                            if (vec.X >= vec.W && vec.Y < fPoint && current_peak.width > p.minPtsPerPeak) 
			                {
                                // This state is passed to recordPeak as the position correction,
                                // and the next sample goes to state 2.
                                state0 = 2; 
                                recordPeak(x_pos, state0, p, ref current_peak, ref previous_peak, ref centroided_spectrum);
                                vec.X = vec.W; 
                                vec.Y = fPoint;
                                startPeak(vec, current_peak);
			                }
			                else if( 2.0f * vec.Y < vec.X )
			                {	// Compensating for sloppiness in the peak assignment above, catches two merged peaks in the second half.
                                state0 = 2; 
                                recordPeak(x_pos, state0, p, ref current_peak, ref previous_peak, ref centroided_spectrum);
                                vec.X = vec.W;	// Note that vec.Z doesn't need to be changed here
                                vec.Y = fPoint;
                                startPeak(vec, current_peak);
			                }
			                else
			                {	
                                updatePeak(current_peak, vec.W);
                                vec.X = vec.Y;
                                vec.Y = vec.Z;
                                vec.Z = vec.W;
                                vec.W = fPoint;
                                // The state keeps rising past 4 and falls into the default case
                                // each time.
                                state0++;
                            }
		                }
            
		                break;
	            }
            }
            StorePeak(previous_peak, p, ref centroided_spectrum);
            return new CentroidSpectrum(centroided_spectrum, scan_time_min, first_mass, last_mass);                                                                                

        }

        public static bool IsPreScan(BrimerelFisher.CommonCore.Data.Interfaces.IRawDataPlus reader, int scan_number)
        {
            // Trailer Extra is field 2, Prescan
            string prescan_val_not_na_string = Convert.ToString(reader.GetTrailerExtraValue(scan_number, 2));
            // Returns true when the trailer value does not contain "Off"; the value is read from trailer
            // extra field 2.
            bool prescan = !prescan_val_not_na_string.Contains("Off");
            return prescan;
        }
        /// <summary>
        /// Uses centroids stored with the scan first, then a scan already marked as centroid, and
        /// only otherwise centroids the profile here.
        /// </summary>
        public static CentroidSpectrum GetCentroidedSpectrum(BrimerelFisher.CommonCore.Data.Interfaces.IRawDataPlus reader, int scan_number)
        {
            var stats = new BrimerelFisher.CommonCore.Data.Business.ScanStatistics();
            BrimerelFisher.CommonCore.Data.Business.SegmentedScan scan = ((BrimerelFisher.CommonCore.Data.Interfaces.IRawData)reader).GetSegmentedScanFromScanNumber(scan_number, stats);
            float[] profile_masses = Utilities.ConvertDoubleToFloat(scan.Positions);
            float[] profile_intensities = Utilities.ConvertDoubleToFloat(scan.Intensities);

            // Already centroided, just transfer data to our data structure, fulfills EMRMS-179: Insulin MRM/SRM transitions should not need to be centroided
            BrimerelFisher.CommonCore.Data.Business.CentroidStream cs = ((BrimerelFisher.CommonCore.Data.Interfaces.IRawData)reader).GetCentroidStream(scan_number, false);
            if (cs.Length > 0) // EMRMS-695: if the host does not centroid "otherwise centroided data" then the instrument is encouraged to do so.
            {
                float[] masses = Utilities.ConvertDoubleToFloat(cs.Masses);
                float[] intensities = Utilities.ConvertDoubleToFloat(cs.Intensities);
                return new CentroidSpectrum(masses, intensities, (float)stats.StartTime, (float)stats.LowMass, (float)stats.HighMass);
            }
            else if (stats.IsCentroidScan)
            {
                return new CentroidSpectrum(profile_masses, profile_intensities, (float)stats.StartTime, (float)stats.LowMass, (float)stats.HighMass);
            }
            else // EMRMS-9: Profile data must be centroided as it arrives.
            {
                // profile_intensities are samples of a curve; they are centroided here.

                float injectionTime = Convert.ToSingle(reader.GetTrailerExtraValue(scan_number, RawFileToMSScanConversion.GetTrailerExtraIndices(reader).InjectionTimeIndex));
                bool isPreScan = IsPreScan(reader, scan_number);
                CentroidSpectrum centroided_spectrum = CentroidProfileSpectrum(injectionTime, (float)stats.StartTime, (float)stats.LowMass, (float)stats.HighMass, profile_masses, profile_intensities, isPreScan);

                return centroided_spectrum;
            }
        }
    }
}
