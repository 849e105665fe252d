// Stand-in for Accord.Math (Accord.NET, not served for .NET 10): the Elementwise and Norm members
// that the suite calls, written from their callers. The overloads with a result argument write
// into it (it may be one of the inputs) and return it.
using System;
using System.Numerics;

namespace Accord.Math
{
    public static class Elementwise
    {
        static T[] Apply<T>(T[] a, Func<int, T> f, T[] result)
        {
            for (int i = 0; i < a.Length; i++) result[i] = f(i);
            return result;
        }

        public static T[] Add<T>(this T[] a, T[] b, T[] result) where T : INumber<T> { return Apply(a, i => a[i] + b[i], result); }
        public static T[] Subtract<T>(this T[] a, T[] b, T[] result) where T : INumber<T> { return Apply(a, i => a[i] - b[i], result); }
        public static T[] Multiply<T>(this T[] a, T[] b, T[] result) where T : INumber<T> { return Apply(a, i => a[i] * b[i], result); }
        public static T[] Divide<T>(this T[] a, T b, T[] result) where T : INumber<T> { return Apply(a, i => a[i] / b, result); }

        public static float[] Subtract(this float[] a, double b, float[] result) { return Apply(a, i => (float)(a[i] - b), result); }
        public static double[] Subtract(this double[] a, double b) { return Apply(a, i => a[i] - b, new double[a.Length]); }
        public static double[] Multiply(this double[] a, double b) { return Apply(a, i => a[i] * b, new double[a.Length]); }
        public static double[] Divide(this double[] a, double b) { return Apply(a, i => a[i] / b, new double[a.Length]); }

        public static T[,] Add<T>(this T[,] a, T[,] b) where T : INumber<T>
        {
            var result = new T[a.GetLength(0), a.GetLength(1)];
            for (int i = 0; i < a.GetLength(0); i++)
                for (int j = 0; j < a.GetLength(1); j++)
                    result[i, j] = a[i, j] + b[i, j];
            return result;
        }
    }

    public static class Norm
    {
        /// <summary>Square root of the sum of the squared elements.</summary>
        public static float Frobenius(this float[,] m)
        {
            double sum = 0;
            foreach (var v in m) sum += (double)v * v;
            return (float)System.Math.Sqrt(sum);
        }

        public static double SquareEuclidean(this double[] v)
        {
            double sum = 0;
            foreach (var x in v) sum += x * x;
            return sum;
        }
    }
}
