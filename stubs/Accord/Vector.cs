// Stand-in for Accord.Math (Accord.NET, not served for .NET 10): the Vector members that the suite
// calls, written from their callers.
using System;

namespace Accord.Math
{
    public static class Vector
    {
        public static T[] Create<T>(int size) { return new T[size]; }

        public static T[] Create<T>(int size, T value)
        {
            var v = new T[size];
            Array.Fill(v, value);
            return v;
        }

        /// <summary>A copy of the values.</summary>
        public static T[] Create<T>(T[] values) { return (T[])values.Clone(); }

        public static T[] Zeros<T>(int size) { return new T[size]; }

        /// <summary>0, 1, ..., n - 1.</summary>
        public static int[] Range(int n) { return Range(0, n); }

        /// <summary>from, from + 1, ..., to - 1.</summary>
        public static int[] Range(int from, int to)
        {
            var v = new int[System.Math.Max(0, to - from)];
            for (int i = 0; i < v.Length; i++) v[i] = from + i;
            return v;
        }

        /// <summary>from, from + step, ... while below to.</summary>
        public static double[] Range(double from, double to, double step)
        {
            var v = new double[System.Math.Max(0, (int)System.Math.Ceiling((to - from) / step))];
            for (int i = 0; i < v.Length; i++) v[i] = from + i * step;
            return v;
        }

        /// <summary>A sorted copy.</summary>
        public static T[] Sorted<T>(T[] values)
        {
            var v = (T[])values.Clone();
            Array.Sort(v);
            return v;
        }
    }
}
