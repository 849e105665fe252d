/*
 * Reshapes control data sets. It picks MS2 entries whose isolation width passes the configured
 * minimum, sorts them by precursor and keeps a non-overlapping tiling. It merges runs of narrow
 * windows into wider ones by summing their intensity matrices. It also overwrites scan-definition
 * fields from conversion parameters and places a regularized spectrum onto a new standardized mass
 * range. CombineDIAAcquisitions chains GetMS2Data, SortAndAccountForOverlaps and the merge; the
 * other conversions act on their own.
 */
using RTSerialization;
using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.QUASANIX.Common.SignalProcessing;
using Brimerel.QUASANIX.Glutamate;

using Accord.Math;

namespace RetentionTimeAlignment
{
    public static class ControlDataConversion
    {
        // This function sorts ms2 control data by precursor m/z
        // It alwos accounts for overlaps
        // Note that Overlaps are othogonal optimizations for tiling optimization
        public static List<ControlData> SortAndAccountForOverlaps(List<ControlData> ms2_control_data)
        {
            // Validate the ms2 control data
            if (ms2_control_data.Count == 0)
                throw new System.ArgumentException("Number of control data must be > 0");
            // Sort the precursors and remove the overlaps
            ms2_control_data = ms2_control_data.OrderBy(x => x.ScanDef.PrecursorMz).ToList();
            // After sorting, the lowest entry supplies the isolation width that sets the tiling
            // step. The targets run from its precursor up to the highest precursor.
            var cnt_ms2_control_data = ms2_control_data.Count;
            var first_scan_def = ms2_control_data.First().ScanDef;
            var iso_width = first_scan_def.IsolationWidth;
            var pmz_lo = first_scan_def.PrecursorMz;
            var pmz_hi = ms2_control_data.Last().ScanDef.PrecursorMz;
            if (iso_width <= 0.0f)
                throw new ArgumentException("Isolation width must be > 0.0");
            List<ControlData> non_overlapping_data = new List<ControlData>();
            int jj = 0;
            // Each pass picks the remaining entry nearest the target, then steps the target up by
            // one isolation width. Example: precursors 400, 402, 404 and 406 with width 4 choose
            // 400, then 404 for target 404, and then stop because target 408 exceeds 406.
            while ((pmz_lo <= pmz_hi) && (jj < cnt_ms2_control_data))
            {
                int dummy_ind = jj;
                float min_err = float.MaxValue;
                for (int ii = jj; ii < cnt_ms2_control_data; ii++)
                {
                    //    // Calculate the difference between the current desired precursor and the scan definition precursor
                    float current_err = Math.Abs(ms2_control_data[ii].ScanDef.PrecursorMz - pmz_lo);
                    //    // Make sure the err is less than the minimum err so far
                    if (current_err < min_err)
                    {
                        // The strict less-than keeps the lower entry when two are equally near the
                        // target.
                        min_err = current_err;
                        dummy_ind = ii;
                    }
                }
                //    // Add the data and scan indices that are non overlapping
                non_overlapping_data.Add(ms2_control_data[dummy_ind]);
                pmz_lo = pmz_lo + iso_width;
                // Searching resumes after the chosen entry, so picks are strictly increasing and
                // no entry is taken twice.
                jj = dummy_ind + 1;
            }
            return non_overlapping_data;
        }

        /// <summary>
        /// Keeps, in their original order, the MS2 entries whose width is strictly greater than
        /// MinimumIsolationWidth. A minimum of zero or below, such as the -1 default, keeps every
        /// MS2 entry. Example: a minimum of 2 drops entries of width exactly 2.
        /// </summary>
        public static List<ControlData> GetMS2Data(ControlDataAndParams control_data)
        {
            var ms2_scan_defs = new List<ControlData>();
            foreach (var scan_def in control_data.Data)
            {
                var current_iso_width = scan_def.ScanDef.IsolationWidth;
                if (scan_def.ScanDef.MSOrder == MSOrderType.MS2)
                {
                    if (control_data.Params.MinimumIsolationWidth <= 0 ||
                       current_iso_width > control_data.Params.MinimumIsolationWidth)
                    {
                        ms2_scan_defs.Add(scan_def);
                    }
                }
            }
            return ms2_scan_defs;
        }

        // combines DIA acquisitions with small Isolation widths into a single acquisition with 
        // desired_isolation_width (assuming they are the same)
        public static ControlDataAndParams CombineDIAAcquisitions(ControlDataAndParams control_data, float desired_isolation_width, bool round_precursor_mz)
        {
            var ms2_scan_defs = GetMS2Data(control_data);
            var num_ms2_scan_defs = ms2_scan_defs.Count;
            // Make sure that the ms2 scan defs are not zeros
            if (num_ms2_scan_defs == 0)
                throw new System.ApplicationException("There are no MS2 acquisitions to combine");
            ms2_scan_defs = SortAndAccountForOverlaps(ms2_scan_defs);
            var old_iso_width = ms2_scan_defs.First().ScanDef.IsolationWidth;
            // Example: a desired width of 10 over 4-wide windows gives ceil(2.5) = 3 windows per
            // group and a new width of 12. A desired width at or below the old one keeps groups of
            // one.
            int num_to_combine = (int)Math.Max(1.0, Math.Ceiling(desired_isolation_width / old_iso_width));
            var new_iso_width = old_iso_width * num_to_combine;
            // When rounding is on, the width is rounded to an integer but never below 1.
            if (round_precursor_mz)
                new_iso_width = Math.Max(1.0f, Utilities.RoundToClosestInteger(new_iso_width));
            var first_data = ms2_scan_defs.First();
            // Every summed matrix is created with the first entry's shape, so all MS2 intensity
            // matrices must share that shape for the elementwise addition.
            int rows = first_data.Intensities.Rows();
            int cols = first_data.Intensities.Columns();
            // MS1 entries pass through unchanged. MS2 entries dropped by filtering or tiling are
            // not carried over.
            var new_control_data = control_data.Data.Where(x => x.ScanDef.MSOrder == MSOrderType.MS1).ToList();
            // Every full group is built and a remainder is left out; e.g. 10 windows combined in
            // threes gives 3 * 3 = 9, so three groups are built.
            var scan_max = (ms2_scan_defs.Count / num_to_combine) * num_to_combine;
            for (int ii = 0; ii < scan_max; ii = ii + num_to_combine)
            {
                // Each group starts from zeros and accumulates the intensities of its consecutive
                // windows.
                var sum_data = Matrix.Create<float>(rows, cols, 0.0f);
                float sum_isolation_mass = 0.0f;
                for (int jj = 0; jj != num_to_combine; jj++)
                {
                    var curr_data = ms2_scan_defs[ii + jj];
                    sum_data = Elementwise.Add(sum_data, curr_data.Intensities);
                    sum_isolation_mass += curr_data.ScanDef.PrecursorMz;
                }
                // The merged definition copies every other field from the lowest window. It then
                // takes the group's mean precursor, optionally rounded, and the widened isolation
                // width; for example, 400, 404 and 408 give 404.
                var dummy_scan_def = new AlignmentScanDefinition(first_data.ScanDef);
                dummy_scan_def.PrecursorMz = sum_isolation_mass / num_to_combine;
                if (round_precursor_mz)
                    dummy_scan_def.PrecursorMz = Utilities.RoundToClosestInteger(dummy_scan_def.PrecursorMz);
                dummy_scan_def.IsolationWidth = new_iso_width;
                // All merged entries reuse the m/z and time axes of the lowest window.
                new_control_data.Add(new ControlData(first_data.MZAxis, first_data.TimeAxisSec, sum_data, dummy_scan_def));
            }
            // The printout lists MS1 entries too, since they are already in the list.
            Console.WriteLine("New Precursors:");
            foreach (var new_pmz in new_control_data)
            {
                Console.WriteLine(String.Format("m/z {0:F4}, ", new_pmz.ScanDef.PrecursorMz));
            }
            // The result shares the input's Params object.
            return new ControlDataAndParams(control_data.Params, new_control_data);
        }

        public static ControlDataAndParams ConvertScanDefinitions(ControlDataAndParams control_data, ScanDefConversionParams conversion_params)
        {
            // Edits the definitions in place and returns the same object, so the input is changed
            // too.
            foreach (var scan_def in control_data.Data)
            {
                // Negative analyzer values leave the analyzer as it is. Masses, width and energy
                // are applied only when above zero.
                if (conversion_params.Analyzer >= 0)
                    scan_def.ScanDef.Analyzer = conversion_params.Analyzer;
                if (conversion_params.FirstMass > 0.0f)
                    scan_def.ScanDef.FirstMass = conversion_params.FirstMass;
                if (conversion_params.LastMass > 0.0f)
                    scan_def.ScanDef.LastMass = conversion_params.LastMass;
                // Runs for every entry, after any mass range change and before the width and
                // energy overrides.
                scan_def.ScanDef.SetRegularizedMasses(control_data.Params);
                if (conversion_params.IsolationWidth > 0.0f)
                    scan_def.ScanDef.IsolationWidth = conversion_params.IsolationWidth;
                if (conversion_params.ActivationEnergy > 0.0f)
                    scan_def.ScanDef.ActivationEnergy = conversion_params.ActivationEnergy;
            }
            return control_data;
        }

        // Converts a mass range
        public static RegularizedSpectrum ConvertMassRange(ScanDefConversionParams conversion_params, ControlParams control_params,
                                                           RegularizedSpectrum spectrum)
        {
            // No point in going forward
            if (conversion_params.FirstMass < 0.0f || conversion_params.LastMass < 0.0f)
                return spectrum;
            // Both bounds are snapped using the extraction step size. The new spectrum starts at
            // the snapped first mass and uses that same step.
            var first_mass_xcorr = Utilities.GetStandardizedMassExtent(conversion_params.FirstMass, control_params.ExtractStepSizeDa);
            var last_mass_xcorr = Utilities.GetStandardizedMassExtent(conversion_params.LastMass, control_params.ExtractStepSizeDa);
            var size = Regularize.ComputeRegularSpectrumSize(first_mass_xcorr, last_mass_xcorr, control_params.ExtractStepSizeDa);
            var spectrum_conv = new RegularizedSpectrum(size, first_mass_xcorr, control_params.ExtractStepSizeDa);
            // These indices bound the part of the source spectrum that falls within the new range.
            var beg_index = InterpolationUtilities.GetLowerIndex(spectrum.Masses, first_mass_xcorr);
            var end_index = InterpolationUtilities.GetUpperIndex(spectrum.Masses, last_mass_xcorr);
            // Counts how many new bins lie below the source's first mass, so that copied values
            // land at their own mass. Example: step 0.25, new start 100 and source start 101 give
            // 4. When the source starts lower, the count is zero.
            var extra_masses = Math.Max(0, (int)Math.Floor((double)((spectrum.Masses[0] - first_mass_xcorr) / control_params.ExtractStepSizeDa)));
            // Bins with no source value stay zero.
            spectrum_conv.Intensities = Accord.Math.Vector.Create<float>(spectrum_conv.Masses.Length);
            var current_intensities = spectrum.Intensities.Get<float>(beg_index, end_index);
            // Copying stops at the end of either array, so source values past the new range are
            // dropped.
            for (var ii = 0; ii < current_intensities.Length && ii + extra_masses < spectrum_conv.Intensities.Length; ii++)
                spectrum_conv.Intensities[ii + extra_masses] = current_intensities[ii];
            return spectrum_conv;
        }
    }
}
