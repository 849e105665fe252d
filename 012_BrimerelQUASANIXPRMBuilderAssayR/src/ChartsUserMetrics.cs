/*
 * Coordinates the seven metric charts. It names each x axis, tells five of them which transition
 * metric their chromatogram window should show, and turns off clicks on the retention-time and
 * transition-count charts, which get no metric. UpdateRefinedSet bins all precursors and the
 * refined subset into two ChartDataTransitions objects with shared bin maxima. It also hands both
 * precursor lists to every chart's window and draws each chart as an "All" and a "Refined" series.
 * SetUserThresholds then adds dashed marker lines from RefinementParams; it must follow
 * UpdateRefinedSet, since SetHistogram clears each chart and sets the marker height.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Brimerel.QUASANIX.Common.SignalProcessing;
using Histogram = Brimerel.QUASANIX.PRMBuilder.AssayRefinement.Histogram;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public class ChartsUserMetrics
    {
        public ChartsUserMetrics(ChartHistogramGeometric abs_hist_chart, ChartHistogramLinear sb_hist_chart,
                                ChartHistogramLinear rel_area_hist_chart, ChartHistogramLinear correlation_hist_chart, ChartHistogramLinear lc_peak_width_hist_chart,
                                ChartHistogramLinear lc_retention_time_hist_chart, ChartHistogramLinear num_transitions_hist_chart)
        {
            //default bucket size = 32;
            this.all_precursors_data = new ChartDataTransitions(32);
            this.refined_precursors_data = new ChartDataTransitions(32);
            this.AbsAreaHistChart = abs_hist_chart;
            this.AbsAreaHistChart.XAxisName = "Absolute Area";
            // Each lambda picks the value that the chart's chromatogram window uses for a
            // transition; here it is the absolute area, matching the geometric x axis.
            this.AbsAreaHistChart.UpdateChromMetricFunc(x => x.Area);

            this.SignalToBackgroundHistChart = sb_hist_chart;
            this.SignalToBackgroundHistChart.XAxisName = "Signal / Background";
            this.SignalToBackgroundHistChart.UpdateChromMetricFunc(x => x.SignalToBackground);

            this.RelAreaHistChart = rel_area_hist_chart;
            this.RelAreaHistChart.XAxisName = "Relative Area";
            this.RelAreaHistChart.UpdateChromMetricFunc(x => x.RelArea);

            this.CorrHistChart = correlation_hist_chart;
            this.CorrHistChart.XAxisName = "Time Correlation";
            this.CorrHistChart.UpdateChromMetricFunc(x => x.CorrToMedian);

            this.LCPeakWidthHistChart = lc_peak_width_hist_chart;
            this.LCPeakWidthHistChart.XAxisName = "LC Peak Base Width (s)";
            this.LCPeakWidthHistChart.UpdateChromMetricFunc(x => x.FullWidthSec);
            
            this.RetentionTimeHistChart = lc_retention_time_hist_chart;
            this.RetentionTimeHistChart.XAxisName = "Retention Time (min)";
            // No metric function is set for this chart or the next one, and clicks are turned off
            // so their windows are never shown.
            this.RetentionTimeHistChart.CanDoubleClick = false;

            this.NumTransitionsChart = num_transitions_hist_chart;
            this.NumTransitionsChart.XAxisName = "Number of Transitions";
            this.NumTransitionsChart.CanDoubleClick = false;
        }
        private ChartDataTransitions all_precursors_data;
        private ChartDataTransitions refined_precursors_data;
        private ChartHistogramGeometric AbsAreaHistChart { get; }
        private ChartHistogramLinear SignalToBackgroundHistChart { get; }
        private ChartHistogramLinear RelAreaHistChart { get; }
        private ChartHistogramLinear CorrHistChart { get; }
        private ChartHistogramLinear LCPeakWidthHistChart { get; }
        private ChartHistogramLinear RetentionTimeHistChart { get; }
        private ChartHistogramLinear NumTransitionsChart { get; }
        /// <summary>
        /// The order matters: in every histogram list below, the first entry is all precursors and
        /// the second is the refined set, matching these titles.
        /// </summary>
        private List<string> Legends = new List<string>() { "All", "Refined" };

        public void UpdateRefinedSet(RefinementParams refinement_params, List<Precursor> all_precursors, List<Precursor> refined_precursors)
        {
            // The bin maxima come from all precursors and are shared by both sets, so "All" values
            // are not cut off at the refined maxima.
            HistMaxima maximum = all_precursors_data.GetHistMaxima(all_precursors);
            all_precursors_data.ReinitializeHistograms(maximum);
            refined_precursors_data.ReinitializeHistograms(maximum);
            this.all_precursors_data.SetData(refinement_params, all_precursors);
            this.refined_precursors_data.SetData(refinement_params, refined_precursors);
            // Every chart, including the two with clicks turned off, gets both precursor lists for
            // its chromatogram window.
            this.AbsAreaHistChart.SetPrecursors(all_precursors, refined_precursors, refinement_params);
            this.SignalToBackgroundHistChart.SetPrecursors(all_precursors, refined_precursors, refinement_params);
            this.RelAreaHistChart.SetPrecursors(all_precursors, refined_precursors, refinement_params);
            this.CorrHistChart.SetPrecursors(all_precursors, refined_precursors, refinement_params);
            this.LCPeakWidthHistChart.SetPrecursors(all_precursors, refined_precursors, refinement_params);
            this.RetentionTimeHistChart.SetPrecursors(all_precursors, refined_precursors, refinement_params);
            this.NumTransitionsChart.SetPrecursors(all_precursors, refined_precursors, refinement_params);
            this.AbsAreaHistChart.SetHistogram(new List<Histogram> { all_precursors_data.AbsAreaHist, refined_precursors_data.AbsAreaHist }, Legends);
            this.SignalToBackgroundHistChart.SetHistogram(new List<Histogram> { all_precursors_data.SignalToBackgroundHist, refined_precursors_data.SignalToBackgroundHist }, Legends);
            this.RelAreaHistChart.SetHistogram(new List<Histogram> { all_precursors_data.RelativeAreaHist, refined_precursors_data.RelativeAreaHist }, Legends);
            this.CorrHistChart.SetHistogram(new List<Histogram> { all_precursors_data.CorrelationHist, refined_precursors_data.CorrelationHist }, Legends);
            this.LCPeakWidthHistChart.SetHistogram(new List<Histogram> { all_precursors_data.LCPeakWidthHist, refined_precursors_data.LCPeakWidthHist }, Legends);
            this.RetentionTimeHistChart.SetHistogram(new List<Histogram> { all_precursors_data.RetentionTimeHist, refined_precursors_data.RetentionTimeHist }, Legends);
            this.NumTransitionsChart.SetHistogram(new List<Histogram> { all_precursors_data.NumTransitionsHist, refined_precursors_data.NumTransitionsHist }, Legends);
        }
        public void SetUserThresholds(RefinementParams refinement_params)
        {
            // Each call adds lines on top of the existing series, so calling this twice without
            // UpdateRefinedSet in between draws duplicate markers.
            this.AbsAreaHistChart.SetUserVerticalLine(refinement_params.MinAbsArea.Value, "Threshold");
            this.SignalToBackgroundHistChart.SetUserVerticalLine(refinement_params.MinSignalToBackground.Value, "Threshold");
            this.RelAreaHistChart.SetUserVerticalLine(refinement_params.MinRelativeArea.Value, "Threshold");
            this.CorrHistChart.SetUserVerticalLine(refinement_params.MinTimeCorrelation.Value, "Threshold");

            Extent rt_range = refinement_params.RangeLCPeakWidthSec.Extent;
            // Ranges are shown as two lines. In ChartHistogramLinear the "Max." line is grey and
            // the "Min." line uses the default colour.
            this.LCPeakWidthHistChart.SetUserVerticalLine(rt_range.Min, "Min.");
            this.LCPeakWidthHistChart.SetUserVerticalLine(rt_range.Max, "Max.");

            Extent peak_rt_range = refinement_params.RangeRetentionTimeMin.Extent;
            this.RetentionTimeHistChart.SetUserVerticalLine(peak_rt_range.Min, "Min.");
            this.RetentionTimeHistChart.SetUserVerticalLine(peak_rt_range.Max, "Max.");

            // Only "Max." has its own colour, so this line uses the default colour.
            this.NumTransitionsChart.SetUserVerticalLine(refinement_params.MinGoodTransitions.Value, "Threshold.");
        }
    }
}
