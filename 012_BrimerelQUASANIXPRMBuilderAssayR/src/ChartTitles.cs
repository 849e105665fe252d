/*
 * Holds the title strings for the metric histograms and the precursor and instrument-time charts,
 * each in a UIParameter whose Value is built from counts. SetMetricTitles writes six titles as a
 * count, the total and a percentage. SetPrecursorTitles writes the good-precursor total and the
 * instrument-time summary.
 */
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public class ChartTitles
    {
        public UIParameter<string> AbsAreaTitle { get; set; } = new UIParameter<string>();
        public UIParameter<string> SignalToBackgroundTitle { get; set; } = new UIParameter<string>();
        public UIParameter<string> RelAreaTitle { get; set; } = new UIParameter<string>();
        public UIParameter<string> CorrTitle { get; set; } = new UIParameter<string>();
        public UIParameter<string> LCPeakWidthTitle { get; set; } = new UIParameter<string>();
        public UIParameter<string> RetentionTimeTitle { get; set; } = new UIParameter<string>();
        public UIParameter<string> NumPrecursorsTitle { get; set; } = new UIParameter<string>();
        public UIParameter<string> InstTimeTitle { get; set; } = new UIParameter<string>();

        public void SetMetricTitles(int total_trans, int num_abs, int num_sb, int num_rel, int num_corr,
            int num_rt, int num_lc)
        {
            // Dividing by one hundredth of the total gives a percentage: a total of 250 with 50
            // passing gives 50 / 2.5 = 20.0%. Max(1, …) keeps the divisor above zero, so a total
            // of 0 with 0 passing shows 0.0% rather than NaN.
            double one_percent = System.Math.Max(1, total_trans) * 0.01;
            this.AbsAreaTitle.Value = string.Format("Abs. Area {0} / {1}: {2:F1}%", num_abs, total_trans, num_abs / one_percent);
            this.SignalToBackgroundTitle.Value = string.Format("Signal/Background {0} / {1}: {2:F1}%", num_sb, total_trans, num_sb / one_percent);
            this.RelAreaTitle.Value = string.Format("Relative Area {0} / {1}: {2:F1}%", num_rel, total_trans, num_rel / one_percent);
            this.CorrTitle.Value = string.Format("Time Correlation {0} / {1}: {2:F1}%", num_corr, total_trans, num_corr / one_percent);
            this.RetentionTimeTitle.Value = string.Format("Retention Time {0} / {1}: {2:F1}%", num_rt, total_trans, num_rt / one_percent);
            this.LCPeakWidthTitle.Value = string.Format("LC Peak Base Width {0} / {1}: {2:F1}%", num_lc, total_trans, num_lc / one_percent);
        }

        public void SetPrecursorTitles(int num_precursors, int num_good_precursors, int num_opt_lists, int num_prec_per_opt_list, int num_raw_prots, int num_opt_prots, bool is_abs_quan)
        {
            double one_percent = System.Math.Max(1, num_precursors) * 0.01;
            this.NumPrecursorsTitle.Value = string.Format("Total Good Precursors {0} / {1}: {2:F1}%", num_good_precursors, num_precursors, num_good_precursors / one_percent);
            // The singular is used only for exactly one list; 0 lists and 2 or more read "Lists".
            string prelist_str = num_opt_lists == 1 ? "List" : "Lists";
            string units_str = (is_abs_quan == true) ? " (Light+Heavy)" : "";
            // Under absolute quantitation each precursor counts twice, for its light and heavy
            // forms, so 100 per list shows as 200 with "(Light+Heavy)".
            double list_size = (is_abs_quan == true) ? (2 * num_prec_per_opt_list) : num_prec_per_opt_list;
            this.InstTimeTitle.Value = string.Format("Minimum Instrument Time for {0} Refined {1} of {2} Precursors{3}, {4} of {5} Proteins", 
                                                    num_opt_lists, prelist_str, list_size, units_str, num_opt_prots, num_raw_prots);
        }
    }//CLASS
}//NAMESPACE
