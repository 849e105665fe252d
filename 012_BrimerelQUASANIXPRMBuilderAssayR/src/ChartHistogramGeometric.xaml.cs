/*
 * Draws histograms as line series on a chart with a logarithmic x axis, adds dashed vertical
 * marker lines, and opens a chromatogram window when a data point is clicked. Points keep their
 * raw x values. The mapper set up in the constructor plots the log of x to the base Base, and
 * Formatter turns axis positions back into raw values for the labels. SetHistogram clears the
 * chart and records the highest count, and SetUserVerticalLine uses that count as the marker
 * height, so markers belong after the histograms. Precursor data and the metric function pass
 * straight through to the chart's own ChromWindow, which the click handler refreshes and shows.
 */
using LiveCharts;
using LiveCharts.Configurations;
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
    /// Interaction logic for ChartHistogramGeometric.xaml
    /// </summary>
    public partial class ChartHistogramGeometric : UserControl
    {
        /// <summary>
        /// One window per chart, created once in the constructor and reused for every click, so
        /// each click replaces what the window showed before.
        /// </summary>
        private ChromWindow _chrom_window = null; 

        public ChartHistogramGeometric()
        {
            this.InitializeComponent();
            this.DataContext = this;

            this.XAxisName = "";
            // Base is read inside the mapper and formatter lambdas each time they run, so its
            // value at drawing time is the one that counts.
            this.Base = 10d;

            //Define how our data should be plotted, x=log(x), y=y
            var mapper = Mappers.Xy<ObservablePoint>()
                .X(point => Math.Log(point.X, Base))
                .Y(point => point.Y);

            // The mapper belongs to the collection, so every series added later, including the
            // marker lines, goes through the same log mapping. With Base 10, an x of 1000 is
            // plotted at 3 and the Formatter labels position 3 as 1E+003. An x of 0 gives negative
            // infinity and a negative x gives NaN, as Math.Log returns.
            this.SeriesCollection = new SeriesCollection(mapper);

            //Modify the axis labeling
            this.Formatter = value => Math.Pow(Base,value).ToString("E0");

            this.MaximumValue = 0.0;
            _chrom_window = new ChromWindow();
        }

        //-----------------------------------------------------
        // public interface
        //-----------------------------------------------------

        public void SetHistogram(List<Histogram> histograms, List<string> legends)
        {
            // Clearing also removes any marker lines, so thresholds have to be set again after
            // each call. Resetting MaximumValue makes the marker height follow only the current
            // histograms.
            this.SeriesCollection.Clear();
            this.MaximumValue = 0;
            int legend_ind = 0;

            foreach (var histogram in histograms)
            { 
                // legends is indexed in step with histograms, so it needs at least as many entries
                // or an ArgumentOutOfRangeException is thrown; extra entries are ignored.
                var series = new LineSeries()
                {
                    Title = legends[legend_ind++],
                    Values = new ChartValues<ObservablePoint>()
                };

                // Only the first NumSteps entries of XAxis and Counts are plotted, and the raw bin
                // x is stored so the mapper can apply the log.
                for (int i = 0; i < histogram.NumSteps; ++i)
                {
                    series.Values.Add(new ObservablePoint(histogram.XAxis[i], histogram.Counts[i]));
                    this.MaximumValue = Math.Max(this.MaximumValue, histogram.Counts[i]);
                }

                // Null geometry draws a plain line with no point markers.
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

            // The marker spans from 0 to the highest count seen by SetHistogram. Before any
            // histogram is set, both ends sit at 0 and the line has no height.
            series.Values.Add(new ObservablePoint(xvalue, 0));
            series.Values.Add(new ObservablePoint(xvalue, this.MaximumValue));
            // A single dash value of 2 gives dashes and gaps of equal length, which sets the
            // marker apart from the solid histogram lines.
            series.StrokeDashArray = new DoubleCollection() { 2 };
            series.PointGeometry = null;
            series.Title = title;
            series.Stroke = new SolidColorBrush(Color.FromRgb(1, 1, 1));

            this.SeriesCollection.Add(series);
        }

        //-----------------------------------------------------
        // properties
        //-----------------------------------------------------

        private double MaximumValue { get; set; }               //Max y value of stored data
        public Func<double, string> Formatter { get; set; }     //Used to label the x axis
        public double Base { get; set; }                        //Base of the logarithm used to label the x axis
        public string XAxisName { get; set; }                   //Name displayed along the x axis
        public SeriesCollection SeriesCollection { get; set; }  //Collection of line series that are used to draw the lines along the chart

        //-----------------------------------------------------
        // public functions
        //-----------------------------------------------------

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
            Point point_value = new Point(Math.Pow(10, chartPoint.X), chartPoint.Y);
            _chrom_window.UpdateChart(point_value, this.XAxisName); 
            _chrom_window.Show();
        }
    }//CLASS
}//NAMESPACE
