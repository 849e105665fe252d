/*
 * Plots a set of x/y series as plain lines and adds dashed horizontal reference lines. SetSeries
 * replaces all series and records the largest x it saw. SetUserHorizontalLine draws from x = 0 to
 * that largest x, so it must follow SetSeries for the line to span the data. The axis name and y
 * limits are public properties, and DataContext is set to the control itself.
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
using Accord.Math;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    /// <summary>
    /// Interaction logic for ChartLinearSeries.xaml
    /// </summary>
    public partial class ChartLinearSeries : UserControl
    {
        public ChartLinearSeries()
        {
            this.InitializeComponent();

            // X-axis labeling is done automatically

            this.YAxisName = "";
            this.SeriesCollection = new SeriesCollection();
            this.MinY = 0;
            this.DataContext = this;
            this.MaximumValue = 0.0;
        }

        //-----------------------------------------------------
        // public interface
        //-----------------------------------------------------

        public void SetSeries(List<double[,]> data_set, List<string> legends)
        {
            // Clearing also removes earlier horizontal lines, so they have to be added again after
            // each call.
            this.SeriesCollection.Clear();
            this.SeriesCollection.CurrentSeriesIndex = 1;
            this.MaximumValue = 0;
            int legend_ind = 0;

            foreach (var data in data_set)
            {
                // legends is indexed in step with data_set and needs at least as many entries, or
                // an ArgumentOutOfRangeException is thrown.
                var series = new LineSeries()
                {
                    Title = legends[legend_ind++],
                    Values = new ChartValues<ObservablePoint>()
                };

                // Each array is read as rows of (x, y), with column 0 as x and column 1 as y, and
                // Rows() gives the row count. MaximumValue tracks column 0, so rows (1, 20) and
                // (4, 35) leave it at 4.
                for (int i = 0; i < data.Rows(); ++i)
                {
                    series.Values.Add(new ObservablePoint(data[i, 0], data[i, 1]));
                    this.MaximumValue = Math.Max(this.MaximumValue, data[i, 0]);
                }

                series.PointGeometry = null;

                this.SeriesCollection.Add(series);
            }
        }

        public void SetUserHorizontalLine(double yvalue, string title)
        {
            var series = new LineSeries()
            {
                Values = new ChartValues<ObservablePoint>()
            };

            // The line runs from x = 0 to the largest x of the current series; with no series set,
            // it collapses to a single point at x = 0.
            series.Values.Add(new ObservablePoint(0, yvalue));
            series.Values.Add(new ObservablePoint(this.MaximumValue, yvalue));
            series.Title = title;
            series.Stroke = new SolidColorBrush(Color.FromRgb(1, 1, 1));
            // A transparent fill stops the series from shading the area between the line and the
            // axis, which a LineSeries otherwise fills.
            series.Fill = new SolidColorBrush();
            series.Fill.Opacity = 0.0;
            series.StrokeDashArray = new DoubleCollection() { 2 };
            series.PointGeometry = null;

            this.SeriesCollection.Add(series);
        }

        //-----------------------------------------------------
        // properties
        //-----------------------------------------------------

        private double MaximumValue { get; set; }               //Max x value of stored data
        public double MinY { get; set; }                        //static y min on log scale
        public double MaxY { get; set; }                        //Max y value on log scale
        public string YAxisName { get; set; }                   //Name displayed along the y axis
        public SeriesCollection SeriesCollection { get; set; }  //Collection of line series that are used to draw the lines along the chart

    }//CLASS
}//NAMESPACE
