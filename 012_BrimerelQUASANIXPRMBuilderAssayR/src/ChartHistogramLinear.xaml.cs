/*
 * Draws histograms as line series on a linear x axis, adds dashed vertical marker lines coloured
 * by title, and opens a chromatogram window for a clicked point when CanDoubleClick allows it.
 * SetHistogram replaces every series and records the highest count, and SetUserVerticalLine uses
 * that count as the marker height, so markers must follow the histograms. Precursors and the
 * metric function pass straight through to the chart's own ChromWindow, which the click handler
 * fills and shows.
 */
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using LiveCharts.Wpf.Charts.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Brimerel.QUASANIX.Common.SignalProcessing;
using Histogram = Brimerel.QUASANIX.PRMBuilder.AssayRefinement.Histogram;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    /// <summary>
    /// Interaction logic for ChartHistogramLinear.xaml
    /// </summary>
    public partial class ChartHistogramLinear : UserControl
    {
        #region Data Members

        /// <summary>
        /// Marker colours are chosen by exact title. Lines titled "Max." are grey so an upper bound
        /// stands apart from a lower one, and any other title, such as "Min." or "Threshold", falls
        /// back to the "Default" entry.
        /// </summary>
        private Dictionary<string, SolidColorBrush> _title_to_color = new Dictionary<string, SolidColorBrush> { { "Max.", new SolidColorBrush(Color.FromRgb(128, 128, 128)) },
                                                                                                                { "Default", new SolidColorBrush(Color.FromRgb(1, 1, 1)) } };
        private ChromWindow _chrom_window = null;

        #endregion

        #region Constructor

        public ChartHistogramLinear()
        {
            this.InitializeComponent();
            this.DataContext = this;

            this.XAxisName = "";
            this.SeriesCollection = new SeriesCollection();
            this.MaximumValue = 0.0;

            _chrom_window = new ChromWindow();
        }

        #endregion

        #region Properties

        /// <summary>
        /// When false, clicks on the chart do nothing; it starts out true.
        /// </summary>
        public bool CanDoubleClick { get; set; } = true;
        private double MaximumValue { get; set; }               //Max y value of stored data
        public string XAxisName { get; set; }                   //Name displayed along the x axis
        public SeriesCollection SeriesCollection { get; set; }  //Collection of line series that are used to draw the lines along the chart

        #endregion

        #region Public Functions

        //-----------------------------------------------------
        // public interface
        //-----------------------------------------------------

        public void SetHistogram(List<Histogram> histograms, List<string> legends)
        {
            // Clearing drops earlier marker lines along with the histograms, so markers must be
            // added again after each call.
            this.SeriesCollection.Clear();
            int legend_ind = 0;
            this.MaximumValue = 0;

            foreach (var histogram in histograms)
            {
                // legends is indexed in step with histograms and needs at least as many entries,
                // or an ArgumentOutOfRangeException is thrown.
                var series = new LineSeries()
                {
                    Title = legends[legend_ind++],
                    Values = new ChartValues<ObservablePoint>()
                };

                for (int i = 0; i < histogram.NumSteps; ++i)
                {
                    // Here x comes from PlotXAxis rather than XAxis, and only the first NumSteps
                    // bins are plotted.
                    series.Values.Add(new ObservablePoint(histogram.PlotXAxis[i], histogram.Counts[i]));
                    this.MaximumValue = Math.Max(this.MaximumValue, histogram.Counts[i]);
                }

                series.PointGeometry = null;

                this.SeriesCollection.Add(series);
            }

            this.DataContext = this;
        }

        public void SetPrecursors(List<Precursor> all_precursors, List<Precursor> refined_precursors, RefinementParams refinement_params)
        {
            _chrom_window.UpdatePrecursors(all_precursors, refined_precursors, refinement_params);
        }

        public void SetUserVerticalLine(double xvalue, string title)
        {
            var series = new LineSeries()
            {
                Values = new ChartValues<ObservablePoint>()
            };

            series.Values.Add(new ObservablePoint(xvalue, 0));
            // The marker height is the largest count from the last SetHistogram call, or 0 if none
            // has been made yet.
            series.Values.Add(new ObservablePoint(xvalue, this.MaximumValue));
            series.StrokeDashArray = new DoubleCollection() { 2 };
            series.PointGeometry = null;
            series.Title = title;
            // The lookup is exact and case-sensitive: "Max." is grey, while "Max" or "max" would
            // get the default colour.
            series.Stroke = _title_to_color.ContainsKey(title) ? _title_to_color[title] : _title_to_color["Default"];

            this.SeriesCollection.Add(series);
        }

        #endregion

        #region public member functions

        public void UpdateChromMetricFunc(Func<TransitionMetric, double> metric_func)
        {
            _chrom_window.UpdateMetricFunc(metric_func);
        }

        //-----------------------------------------------------
        // ui event code
        //-----------------------------------------------------


        //Grab the x axis value and plot the average chromatogram that gave rise to the binned precursors
        void CartesianChart_DataClick(object sender, ChartPoint chartPoint)
        {
            if (this.CanDoubleClick)
            { 
                // AsPoint passes the clicked point's plotted x and y; on this linear axis these
                // are the raw bin values.
                _chrom_window.UpdateChart(LiveCharts.Wpf.Extentions.AsPoint(chartPoint), this.XAxisName);
                _chrom_window.Show();
            }
        }

        #endregion

    }//CLASS
}//NAMESPACE
