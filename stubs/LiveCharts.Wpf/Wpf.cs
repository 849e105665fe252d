// Stand-in for the WPF controls of the LiveCharts 0.9 chart library (not served for .NET 10): a
// chart control that can be placed, named and bound in XAML, its axes and line series. They hold
// what they are given and draw nothing.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LiveCharts.Wpf.Charts.Base
{
    public abstract class Chart : Control
    {
        public static readonly DependencyProperty SeriesProperty =
            DependencyProperty.Register(nameof(Series), typeof(SeriesCollection), typeof(Chart));

        public SeriesCollection Series
        {
            get { return (SeriesCollection)GetValue(SeriesProperty); }
            set { SetValue(SeriesProperty, value); }
        }

        /// <summary>
        /// AxisX and AxisY are plain properties here, not dependency properties as in LiveCharts,
        /// so a XAML binding or style can't target them.
        /// </summary>
        public AxesCollection AxisX { get; set; } = new AxesCollection();
        public AxesCollection AxisY { get; set; } = new AxesCollection();

#pragma warning disable CS0067 // nothing is drawn, so no point is ever clicked
        public event DataClickHandler DataClick;
#pragma warning restore CS0067
    }
}

namespace LiveCharts.Wpf
{
    public class CartesianChart : Charts.Base.Chart
    {
    }

    public class AxesCollection : ObservableCollection<Axis>
    {
    }

    public class Axis : FrameworkElement
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(nameof(Title), typeof(string), typeof(Axis));
        public static readonly DependencyProperty LabelFormatterProperty =
            DependencyProperty.Register(nameof(LabelFormatter), typeof(Func<double, string>), typeof(Axis));
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register(nameof(MinValue), typeof(double), typeof(Axis), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register(nameof(MaxValue), typeof(double), typeof(Axis), new PropertyMetadata(double.NaN));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public Func<double, string> LabelFormatter
        {
            get { return (Func<double, string>)GetValue(LabelFormatterProperty); }
            set { SetValue(LabelFormatterProperty, value); }
        }

        /// <summary>NaN lets the chart choose the limit.</summary>
        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }
    }

    /// <summary>
    /// A plain class here, not a WPF element as in LiveCharts, so its properties hold what code
    /// sets but can't be bound or styled in XAML.
    /// </summary>
    public class LineSeries : ISeriesView
    {
        public string Title { get; set; }
        public IChartValues Values { get; set; }
        public Geometry PointGeometry { get; set; }
        public DoubleCollection StrokeDashArray { get; set; }
        public Brush Stroke { get; set; }
        public Brush Fill { get; set; }
        public double StrokeThickness { get; set; } = 2;
    }

    public static class Extentions
    {
        public static Point AsPoint(this ChartPoint chartPoint)
        {
            return new Point(chartPoint.X, chartPoint.Y);
        }
    }
}
