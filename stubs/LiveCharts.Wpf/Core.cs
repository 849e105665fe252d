// Stand-in for the core types of the LiveCharts 0.9 chart library (not served for .NET 10): the
// series, values and points 012 builds its charts from. They only hold the data; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;

namespace LiveCharts
{
    /// <summary>Values of one series; Add takes any point object.</summary>
    public interface IChartValues : IList
    {
    }

    public class ChartValues<T> : List<T>, IChartValues
    {
    }

    /// <summary>What a chart keeps of one series.</summary>
    public interface ISeriesView
    {
        string Title { get; set; }
        IChartValues Values { get; set; }
    }

    /// <summary>The series of one chart; the point mapper it is made with is not kept.</summary>
    public class SeriesCollection : List<ISeriesView>
    {
        public SeriesCollection() { }

        public SeriesCollection(object configuration)
        {
        }

        public int CurrentSeriesIndex { get; set; }
    }

    /// <summary>A point of a chart, as handed to a data-click handler.</summary>
    public class ChartPoint
    {
        public ChartPoint() { }

        public ChartPoint(double x, double y, double weight)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    public delegate void DataClickHandler(object sender, ChartPoint chartPoint);
}

namespace LiveCharts.Defaults
{
    public class ObservablePoint
    {
        public ObservablePoint() { }

        public ObservablePoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }
}

namespace LiveCharts.Configurations
{
    /// <summary>How a point type maps to chart coordinates.</summary>
    public class CartesianMapper<T>
    {
        public Func<T, double> XMapper { get; private set; }
        public Func<T, double> YMapper { get; private set; }

        public CartesianMapper<T> X(Func<T, double> mapper)
        {
            XMapper = mapper;
            return this;
        }

        public CartesianMapper<T> Y(Func<T, double> mapper)
        {
            YMapper = mapper;
            return this;
        }
    }

    public static class Mappers
    {
        public static CartesianMapper<T> Xy<T>()
        {
            return new CartesianMapper<T>();
        }
    }
}
