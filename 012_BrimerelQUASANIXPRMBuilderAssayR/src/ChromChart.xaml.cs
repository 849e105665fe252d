/*
 * A WPF chart control that plots lines from two-column point arrays into a SeriesCollection that
 * the view binds to through DataContext. It keeps the largest y value plotted so far so that a
 * dashed vertical marker can be drawn up to that height. The axis zoom resets whenever new series
 * are set and on a double click.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
        /// <summary>
        /// Interaction logic for ChromChart.xaml
        /// </summary>
        public partial class ChromChart : UserControl
        {
            /// <summary>
            /// Largest y of all points plotted since the last clearing call; it starts at 0, so it
            /// stays 0 when every y is negative.
            /// </summary>
            private double _max_y_value;

            public ChromChart()
            {
                InitializeComponent();

                SeriesCollection = new SeriesCollection();
                this.DataContext = this;
            }

            /// <summary>
            /// Each matrix row is one point, with column 0 as x and column 1 as y; legends is
            /// indexed in parallel with data_set. Passing clear as false appends series and keeps
            /// the running maximum. indices_to_bold counts positions within this call's data_set
            /// only.
            /// </summary>
            public void SetCommonSeries(List<double[,]> data_set, List<string> legends, Color color,
                bool clear = true, HashSet<int> indices_to_bold = null)
            {
                if (clear)
                {
                    SeriesCollection.Clear();
                    _max_y_value = 0.0;
                }
                // build a new series
                int i = 0;
                foreach (var data in data_set)
                {
                    LineSeries ls = new LineSeries
                    {
                        Stroke = new SolidColorBrush(color),
                        Fill = new SolidColorBrush(),
                    };
                    ls.Fill.Opacity = 0.5;

                    // Selected series get a thicker dashed stroke.
                    if (indices_to_bold != null && indices_to_bold.Contains(i))
                    {
                        ls.StrokeThickness = 4;
                        ls.StrokeDashArray = new DoubleCollection { 2.0 };
                    }

                    ls.Title = legends[i];
                    ls.Values = new ChartValues<LiveCharts.Defaults.ObservablePoint>();
                    for (int j = 0; j < Accord.Math.Matrix.Rows(data); j++)
                    {
                        ls.Values.Add(new LiveCharts.Defaults.ObservablePoint(data[j, 0], data[j, 1]));
                        _max_y_value = Math.Max(_max_y_value, data[j, 1]);
                    }

                    // A null point geometry draws the line without point markers.
                    ls.PointGeometry = null;

                    SeriesCollection.Add(ls);
                    i++;
                }
                ResetZoom();
            }

            /// <summary>
            /// Adds a line from y 0 up to the current maximum. Call it after the data series are
            /// set, or it has zero height; a later clearing call removes it along with everything
            /// else.
            /// </summary>
            public void SetUserVerticalLine(double xvalue)
            {
                LineSeries ls = new LineSeries();
                ls.Values = new ChartValues<ObservablePoint>();
                ls.Values.Add(new ObservablePoint(xvalue, 0.0));
                ls.Values.Add(new ObservablePoint(xvalue, _max_y_value));
                ls.StrokeDashArray = new DoubleCollection { 2.0 };
                ls.PointGeometry = null;
                ls.Title = "Skyline RT";
                ls.Stroke = new SolidColorBrush(Color.FromRgb(1, 1, 1));
                SeriesCollection.Add(ls);
            }



            public SeriesCollection SeriesCollection { get; set; }

            /// <summary>
            /// NaN limits drop any fixed axis range, so both axes fit the data again.
            /// </summary>
            private void ResetZoom()
            {
                X.MinValue = double.NaN;
                X.MaxValue = double.NaN;
                Y1.MinValue = double.NaN;
                Y1.MaxValue = double.NaN;
            }

            private void CartesianChart_MouseDoubleClick(object sender, MouseButtonEventArgs e)
            {
                ResetZoom();
            }
        }
}
