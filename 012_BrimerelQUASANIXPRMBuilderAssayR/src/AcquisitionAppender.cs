using System.Collections.Generic;
using System.Linq;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    /// <summary>
    /// Fills existing acquisition windows with precursors that no window holds yet, matching on m/z
    /// bin and retention-time overlap.
    /// </summary>
    public class AcquisitionAppender
    {
        Dictionary<string, Precursor> _all_precursors_map;
        HashSet<string> _all_precursor_names;
        MZIdx _mz_idx_converter;
        double _half_isolation_width_per_bin;
        double _rt_half_window_min;  // bc we store these as min, should be min!

        public
        AcquisitionAppender(List<Precursor> all_precursors, double rt_half_window_min)
        {
            _all_precursors_map = new Dictionary<string, Precursor>();
            foreach (var precursor in all_precursors)
            {
                // Dictionary.Add throws on a duplicate UniqueName, so precursor names must be
                // unique.
                _all_precursors_map.Add(precursor.UniqueName, precursor);
            }
            _all_precursor_names = _all_precursors_map.Keys.ToHashSet();  // I think this is reasonably efficient (according to statements online)
            double iso_width = TargetedDIA.GetIsolationWidth(all_precursors);
            _rt_half_window_min = rt_half_window_min;

            var mz_extent = TargetedDIA.GetPrecursorRange(all_precursors, iso_width);
            _mz_idx_converter = new MZIdx(mz_extent, iso_width);
            _half_isolation_width_per_bin = iso_width / 2.0;
        }

        public void
        AddPrecursorsToAcquisition(Acquisition acquisition, ref HashSet<string> added_precursor_names)
        {
            // Only acquisitions whose first precursor has TDIA data are extended; empty
            // acquisitions are left unchanged.
            if (acquisition.Precursors.Count == 0 || acquisition.Precursors.First().TDIAPrecursor == null)
            {
                return;
            }

            // 1) This is the set of precursors NOT included in an acquisition window
            var left_over_precursor_names = new HashSet<string>(_all_precursor_names);
            left_over_precursor_names.ExceptWith(added_precursor_names);

            // 2) put the left over precursors into a list, and sort by their median rt_min (this sort may be beneficial?)
            var left_over_precursors = left_over_precursor_names.Select(x => _all_precursors_map[x]).ToList().OrderBy(x => x.MedianRTMin).ToList();

            var residual_acq_win = acquisition.AcquisitionWindowExtent;  // this excludes isolation edges

            var isolation_edge_extent = acquisition.IsolationEdgeExtent;
            var left_bin_idx          = _mz_idx_converter.BinIdx(isolation_edge_extent.Min);
            var right_bin_idx         = _mz_idx_converter.BinIdx(isolation_edge_extent.Max);
            var isolation_bins        = new ExtentInt(left_bin_idx, right_bin_idx);

            foreach (var left_over_precursor in left_over_precursors)
            {
                var left_over_precursor_median_rt = left_over_precursor.MedianRTMin;
                var left_over_prec_win = new Extent(left_over_precursor_median_rt - _rt_half_window_min, left_over_precursor_median_rt + _rt_half_window_min);  // window in the rt dimension

                // this is an optimization for the inner-most loop. If the precursor will not possibly overlap
                // due to RT being greater than the acquisition window, we can terminate
                if (left_over_prec_win.Min > residual_acq_win.Max)  // optimization based on rt. We can terminate here bc the list is sorted by rt
                {
                    // Once a precursor's window starts after the acquisition ends, every later
                    // precursor in the sorted list does too.
                    break;
                }

                int    left_over_precursor_bin_idx = _mz_idx_converter.BinIdx(left_over_precursor.Mz);  // includes rt_half_window
                                                                                                        // the isolation edge overlap check is required because t-dia precursors can equal a bin!
                                                                                                        // also, residual_acq_win.HasOverlap checks both edges against eachother

                if (isolation_bins.InRange(left_over_precursor_bin_idx) && left_over_prec_win.HasOverlap(residual_acq_win))
                {
                    acquisition.AddPrecursor(left_over_precursor);
                    // Recorded in the shared set so later acquisitions skip this precursor.
                    added_precursor_names.Add(left_over_precursor.UniqueName);
                    // The window can widen after each addition, so later precursors are tested
                    // against the updated extent.
                    residual_acq_win = acquisition.AcquisitionWindowExtent;  // this excludes isolation edges
                }
            }
            // Runs even when nothing was added.
            acquisition.TightenIsolationWindow(_half_isolation_width_per_bin);
        }
    }
}
