/*
 * Gathers per-transition metrics from precursors into seven histograms for charting. GetHistMaxima
 * scans the precursors for the largest signal-to-background, retention time and transition count,
 * and for an upper peak-width estimate. ReinitializeHistograms uses those values to re-bin the
 * peak-width and retention-time histograms. SetData then clears every histogram and refills it.
 * Precursors whose TransitionMetrics is null are skipped in both the scan and the fill.
 */
using Accord.Statistics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
	/// <summary>
	/// Holds the upper limits found by GetHistMaxima. The constructors overwrite the property
	/// defaults, and the second one copies another instance field by field.
	/// </summary>
	public class HistMaxima
	{
		public double AbsoluteArea { get; set; } = 100;
		public double PeakWidth { get; set; } = 30;
		public double RetentionTime { get; set; } = 60;
		public int NumTransitions { get; set; } = 20;

		public HistMaxima(double abs_area, double peak_width, double retention_time, int num_transitions)
		{
			AbsoluteArea = abs_area;
			PeakWidth = peak_width;
			RetentionTime = retention_time;
			NumTransitions = num_transitions;
		}

		public HistMaxima(HistMaxima maxima)
		{
			AbsoluteArea = maxima.AbsoluteArea;
			PeakWidth = maxima.PeakWidth;
			RetentionTime = maxima.RetentionTime;
			NumTransitions = maxima.NumTransitions;
		}
	}

	public class ChartDataTransitions
	{
		/// <summary>
		/// Default bin count for the histograms built from _num_hist_bins. NumTransitionsHist
		/// ignores it and always has 15 bins.
		/// </summary>
		private const int NUM_HIST_BINS = 32;
		private int _num_hist_bins;
		public HistogramGeometric AbsAreaHist { get; set; }
		public HistogramLinear CorrelationHist { get; set; }
		public HistogramLinear SignalToBackgroundHist { get; set; }
		public HistogramLinear RelativeAreaHist { get; set; }
		public HistogramLinear LCPeakWidthHist { get; set; }
		public HistogramLinear RetentionTimeHist { get; set; }
		public HistogramLinear NumTransitionsHist { get; set; }

		public ChartDataTransitions(int num_hist_bins = NUM_HIST_BINS)
		{
			_num_hist_bins = num_hist_bins;
			// Geometric bins cover areas from 10 to 1e8, so each decade of area gets a similar
			// share of the bins.
			AbsAreaHist = new HistogramGeometric(num_hist_bins, 10.0, 100000000.0, clamps: false);
			CorrelationHist = new HistogramLinear(num_hist_bins, 0.5, 1.0, clamps: false);
			SignalToBackgroundHist = new HistogramLinear(num_hist_bins, 0.0, 100.0, clamps: false);
			RelativeAreaHist = new HistogramLinear(num_hist_bins, 0.0, 1.0, clamps: false);
			LCPeakWidthHist = new HistogramLinear(num_hist_bins, 0.0, 30.0, clamps: false);
			// Only this histogram and the transition-count histogram are built with clamps set.
			RetentionTimeHist = new HistogramLinear(num_hist_bins, 0.0, 1.0, clamps: true);
			// Fifteen bins of width 1 from 0.5 to 15.5 put each integer count from 1 to 15 at the
			// centre of its own bin.
			NumTransitionsHist = new HistogramLinear(15, 0.5, 15.5, clamps: true);
		}

		public HistMaxima GetHistMaxima(List<Precursor> precursors)
		{
			double max_sig_bkgd = 0.0;
			double max_ret_time = 0;
			double max_half_widths = 0.0;
			int num_transitions = 0;
			var peak_widths = new List<double>();
			foreach (var precursor in precursors)
			{
				var transition_metrics = precursor.TransitionMetrics;
				if (transition_metrics != null)
				{
					num_transitions = Math.Max(num_transitions, precursor.TransitionMetrics.Count);
					// Each precursor adds one value, the median full width of its transitions. The
					// spread below is therefore taken across precursors, not across transitions.
					var metric = transition_metrics.Select(x => x.FullWidthSec).ToArray().Median();
					peak_widths.Add(metric);
					foreach (var metric2 in transition_metrics)
					{
						max_sig_bkgd = Math.Max(max_sig_bkgd, metric2.SignalToBackground);
						max_ret_time = Math.Max(max_ret_time, metric2.RetentionTimeMin);
					}
				}
			}
			var arr = peak_widths.ToArray();
			if (arr.Length > 0)
			{
				var median_lc_width = arr.Median();
				var std_lc_width = arr.StandardDeviation();
				// If the deviation comes back NaN, half the median stands in. A single width of 10
				// s then gives 10 + 3×5 = 25.
				if (Double.IsNaN(std_lc_width))
				{
					std_lc_width = median_lc_width / 2;
				}
				// For the median plus three deviations, widths 10, 12 and 14 give a median of 12
				// and a sample deviation of 2, so the result is 18. With no widths the value stays
				// 0.
				max_half_widths = median_lc_width + (std_lc_width * 3);
			}
			return new HistMaxima (max_sig_bkgd, max_half_widths, max_ret_time, num_transitions);
		}

		public void ReinitializeHistograms(HistMaxima maxima)
		{
			double num_stds = 2;
			double bin_max_LCPeakWidth = maxima.PeakWidth * num_stds;
			// The range is twice the estimate, and the bin count is half that range rounded up, so
			// bins are about 2 s wide. PeakWidth 25 gives a range of 0–50 with 25 bins.
			LCPeakWidthHist.Initialize((int)Math.Ceiling(bin_max_LCPeakWidth / 2), 0, bin_max_LCPeakWidth);
			// Adds 10% headroom past the latest retention time, so a maximum of 60 gives a range
			// of 0–66.
			RetentionTimeHist.Initialize(_num_hist_bins, 0, maxima.RetentionTime * 1.1);
		}

		public void SetData(RefinementParams refinement_params, List<Precursor> precursors)
		{
			// Clearing first lets repeated calls replace the data instead of adding to it.
			AbsAreaHist.Clear();
			CorrelationHist.Clear();
			SignalToBackgroundHist.Clear();
			RelativeAreaHist.Clear();
			LCPeakWidthHist.Clear();
			RetentionTimeHist.Clear();
			NumTransitionsHist.Clear();
			foreach (var precursor in precursors) {
				var transition_metrics = precursor.TransitionMetrics;
				var transitions = precursor.Transitions;
				if (transition_metrics != null)
				{
					AbsAreaHist.AddData(transition_metrics.Select(x => x.Area).ToList());
					CorrelationHist.AddData(transition_metrics.Select(x => x.CorrToMedian).ToList());
					SignalToBackgroundHist.AddData(transition_metrics.Select(x => x.SignalToBackground).ToList());
					RelativeAreaHist.AddData(transition_metrics.Select(x => x.RelArea).ToList());
					LCPeakWidthHist.AddData(transition_metrics.Select(x => x.FullWidthSec).ToList());
					RetentionTimeHist.AddData(transition_metrics.Select(x => x.RetentionTimeMin).ToList());
					// Each precursor with metrics adds one count: how many of its transitions pass
					// the user's refinement parameters.
					var num_good_transitions = Metrics.GetGoodPrecursorTransitions(precursor, refinement_params).Count;
					NumTransitionsHist.AddDatum(num_good_transitions);
				}
			}
		}
	}


}
