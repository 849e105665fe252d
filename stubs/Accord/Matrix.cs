// Stand-in for Accord.Math (Accord.NET, not served for .NET 10): the Matrix members that the suite
// calls, written from their callers. Matrices are C# rectangular arrays [row, column]; index ranges
// given as (start, end) leave out end.
using System;
using System.Numerics;

namespace Accord.Math
{
    /// <summary>Element order used when a matrix is flattened to a vector or a vector reshaped.</summary>
    public enum MatrixOrder { FortranColumnMajor = 0, CRowMajor = 1 }

    public static class Matrix
    {
        public static T[,] Create<T>(int rows, int columns)
        {
            return new T[rows, columns];
        }

        public static T[,] Create<T>(int rows, int columns, T value)
        {
            var m = new T[rows, columns];
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < columns; j++)
                    m[i, j] = value;
            return m;
        }

        public static int Rows<T>(this T[,] matrix) { return matrix.GetLength(0); }
        public static int Rows<T>(this T[] vector) { return vector.Length; }
        public static int Columns<T>(this T[,] matrix) { return matrix.GetLength(1); }

        public static T[] GetRow<T>(this T[,] m, int index)
        {
            var row = new T[m.GetLength(1)];
            for (int j = 0; j < row.Length; j++) row[j] = m[index, j];
            return row;
        }

        public static T[] GetColumn<T>(this T[,] m, int index)
        {
            var column = new T[m.GetLength(0)];
            for (int i = 0; i < column.Length; i++) column[i] = m[i, index];
            return column;
        }

        public static T[,] SetRow<T>(this T[,] m, int index, T[] values)
        {
            for (int j = 0; j < m.GetLength(1); j++) m[index, j] = values[j];
            return m;
        }

        public static T[,] SetColumn<T>(this T[,] m, int index, T[] values)
        {
            for (int i = 0; i < m.GetLength(0); i++) m[i, index] = values[i];
            return m;
        }

        public static T[,] GetColumns<T>(this T[,] m, params int[] indexes)
        {
            var result = new T[m.GetLength(0), indexes.Length];
            for (int i = 0; i < m.GetLength(0); i++)
                for (int j = 0; j < indexes.Length; j++)
                    result[i, j] = m[i, indexes[j]];
            return result;
        }

        /// <summary>Elements startRow to endRow - 1.</summary>
        public static T[] Get<T>(this T[] source, int startRow, int endRow)
        {
            var result = new T[endRow - startRow];
            Array.Copy(source, startRow, result, 0, result.Length);
            return result;
        }

        public static T[,] Get<T>(this T[,] source, int startRow, int endRow, int startColumn, int endColumn)
        {
            var result = new T[endRow - startRow, endColumn - startColumn];
            for (int i = startRow; i < endRow; i++)
                for (int j = startColumn; j < endColumn; j++)
                    result[i - startRow, j - startColumn] = source[i, j];
            return result;
        }

        public static T[] Flatten<T>(this T[,] m, MatrixOrder order = MatrixOrder.CRowMajor)
        {
            int rows = m.GetLength(0), cols = m.GetLength(1);
            var result = new T[rows * cols];
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < cols; j++)
                    result[order == MatrixOrder.CRowMajor ? i * cols + j : j * rows + i] = m[i, j];
            return result;
        }

        public static T[,] Reshape<T>(this T[] array, int rows, int cols, MatrixOrder order = MatrixOrder.CRowMajor)
        {
            if (rows * cols != array.Length)
                throw new ArgumentException($"Cannot reshape {array.Length} values to {rows} x {cols}");
            var result = new T[rows, cols];
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < cols; j++)
                    result[i, j] = array[order == MatrixOrder.CRowMajor ? i * cols + j : j * rows + i];
            return result;
        }

        public static T[] Reversed<T>(this T[] vector)
        {
            var result = (T[])vector.Clone();
            Array.Reverse(result);
            return result;
        }

        public static int ArgMax<T>(this T[] values) where T : IComparable<T>
        {
            Max(values, out int imax);
            return imax;
        }

        public static int ArgMin<T>(this T[] values) where T : IComparable<T>
        {
            int imin = 0;
            for (int i = 1; i < values.Length; i++)
                if (values[i].CompareTo(values[imin]) < 0) imin = i;
            return imin;
        }

        /// <summary>The first largest element and its index.</summary>
        public static T Max<T>(this T[] values, out int imax) where T : IComparable<T>
        {
            imax = 0;
            for (int i = 1; i < values.Length; i++)
                if (values[i].CompareTo(values[imax]) > 0) imax = i;
            return values[imax];
        }

        public static T Max<T>(this T[] values) where T : IComparable<T>
        {
            return Max(values, out _);
        }

        public static T Max<T>(this T[,] matrix) where T : IComparable<T>
        {
            return Max(matrix.Flatten());
        }

        public static T Sum<T>(this T[] vector) where T : INumber<T>
        {
            T sum = T.Zero;
            foreach (var v in vector) sum += v;
            return sum;
        }

        public static T Dot<T>(this T[] a, T[] b) where T : INumber<T>
        {
            T sum = T.Zero;
            for (int i = 0; i < a.Length; i++) sum += a[i] * b[i];
            return sum;
        }

        /// <summary>Row vector times matrix: one value per matrix column.</summary>
        public static T[] Dot<T>(this T[] rowVector, T[,] matrix) where T : INumber<T>
        {
            var result = new T[matrix.GetLength(1)];
            for (int j = 0; j < result.Length; j++)
            {
                T sum = T.Zero;
                for (int i = 0; i < rowVector.Length; i++) sum += rowVector[i] * matrix[i, j];
                result[j] = sum;
            }
            return result;
        }

        public static float[] ToSingle(this int[] vector) { return Array.ConvertAll(vector, x => (float)x); }
        public static double[] ToDouble(this float[] vector) { return Array.ConvertAll(vector, x => (double)x); }

        public static void Clear(this Array array) { Array.Clear(array); }
    }
}
