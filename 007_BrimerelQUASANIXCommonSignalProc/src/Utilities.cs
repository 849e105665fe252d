using System;
using Accord.Math;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimerel.QUASANIX.Glutamate;
using Brimerel.QUASANIX.Common;
using BrimerelFisher.CommonCore.Data;
using BrimerelFisher.CommonCore.Data.Interfaces;
using BrimerelFisher.CommonCore.Data.Business;
using Google.FlatBuffers;


namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public static class Utilities
    {
        /// <summary>
        /// This offset is added after rounding up in GetStandardizedMassExtent.
        /// </summary>
        private const float MASS_AXIS_OFFSET_DA = 0.25f;
        public const double DEFAULT_NEARLY_EQUAL_EPSILON = 1E-12;
        public const float DEFAULT_NEARLY_EQUAL_EPSILON_SINGLE = 0.0001F;
        #region File Name Manipulation
        /// <summary>
        /// Retain the file directory, drop the extension and append a string
        /// </summary>
        /// <param name="file_name"></param>
        /// <param name="append"></param>
        /// <returns></returns>
        public static string AppendToFileName(string file_name, string append)
        {                      
            string directory_path = Path.GetDirectoryName(file_name);

            // The result has no extension unless append includes one. For example, "C:\d\run.raw"
            // with "_x" becomes "C:\d\run_x".
            string result = Path.GetFileNameWithoutExtension(file_name) + append;            

            // Path.GetDirectoryName returns null for a root path, and Path.Combine then throws.
            var full_path = Path.Combine(directory_path, result);

            return full_path;
        }
        #endregion
        #region Primitive Array Conversion
        /// <summary>
        /// Generic based on names. Rename later if you can think of a better name.
        /// </summary>
        /// <typeparam name="A"></typeparam>
        /// <typeparam name="B"></typeparam>
        /// <param name="a_array"></param>
        /// <param name="converter"></param>
        /// <returns></returns>
        public static B[] ConvertAToB< A,B>(A[] a_array, Func<A,B> converter)
        {
            B[] ret_array = new B[a_array.Length];
            for (var i = 0; i < a_array.Length; ++i)
                ret_array[i] = converter(a_array[i]);
            return ret_array;
        }

        public static double[] ConvertFloatToDouble(this float[] flt_array)
        {           
            return ConvertAToB<float, double>(flt_array, Convert.ToDouble);
        }

        public static float[] ConvertDoubleToFloat(double[] dbl_array)
        {                    
            return ConvertAToB<double, float>(dbl_array, Convert.ToSingle);
        }

        /// <summary>
        /// Brute force, reduce to an int
        /// </summary>
        /// <param name="flt_array"></param>
        /// <returns></returns>
        public static int[] ConvertFloatToInt(this float[] flt_array)
        {
            // Convert.ToInt32 rounds half to even rather than truncating. For example, 2.5 becomes
            // 2 and 3.5 becomes 4.
            return ConvertAToB<float, int>(flt_array, Convert.ToInt32);
        }
        #endregion  
        #region Normalization
        public static void NormalizeToMax(this float[] vec)
        {
            // An all-zero vector is left as it is so that it is not divided by zero. If the
            // maximum is negative, the signs of the values are flipped.
            var max_value = Matrix.Max(vec);          
            if (max_value == 0)
                return;
            for (var i = 0; i < vec.Length; ++i)
                vec[i] /= max_value;
         }
        #endregion    
        #region Plugin Errors
        /// <summary>
        /// Get a standard mass extent so users can load files
        /// in a consistent manner ( ideally based off of the visible axis)
        /// </summary>
        /// <param name="nominal_mass"></param>
        /// <param name="step_size"></param>
        /// <returns></returns>
        public static float GetStandardizedMassExtent( float nominal_mass, float step_size)
        {
            // For example, mass 500.3 with step 0.5 gives ceil(1000.6) = 1001, then 1001 × 0.5 =
            // 500.5, plus 0.25 gives 500.75.
            return ( (float)Math.Ceiling( nominal_mass / step_size)) * step_size +  MASS_AXIS_OFFSET_DA;
        }
        #endregion
        #region UI Progress Reporting
        /// <summary>
        /// Skip if no reporter is given, Glutamate Plugin should aggregate this any error messages and show gui error
        /// </summary>
        /// <param name="progress_reporter"></param>
        /// <param name="value"></param>
        public static void ReportProgressAmount(IProgressReporter progress_reporter, int value)
        {
            // A null reporter is allowed and the progress is silently dropped.
            if (progress_reporter != null) progress_reporter.SetProgressAmount(value);
        }

        public static void ReportProgressMessage(IProgressReporter progress_reporter, string message, bool append = false)
        {
            if (progress_reporter != null)
            {
                if (append)
                    progress_reporter.AppendProgressTextMessage(message);
                else
                    progress_reporter.SetProgressTextMessage(message);
            }
        }
        #endregion
        #region Numeric Datatype Manipulation
        /// <summary>
        /// Return x_value to the nearest 'stride'
        /// Useful for truncating a whole number to some level of resolution, e.g.
        /// to truncate mass accuracy of full scan, 
        /// RoundToNearest(val,5.0); 
        /// Note that you can also use strides < 1.0
        /// </summary>
        /// <param name="x_value"></param>
        /// <param name="stride"></param>
        /// <returns></returns>
        public static float RoundToNearest(float x_value, float stride)
        {
            
            // Despite the name, this rounds down to a multiple of the stride. For example, (7.9,
            // 5) gives 5 and (-1, 5) gives -5.
            float deviation = x_value / stride;
            return (float)Math.Floor(deviation) * stride;
        }

        public static double RoundToNearest(double x_value, double stride)
        {
            double deviation = x_value / stride;
            return (double)Math.Floor(deviation) * stride;
        }

        public static double RoundToClosestInteger(double value)
        {
            var value_floor = Math.Floor(value);
            // Halves round up in all cases. For example, 2.5 gives 3 and -2.5 gives -2.
            if ((value - value_floor) < 0.5)
                return value_floor;
            return Math.Ceiling(value);
        }

        public static float RoundToClosestInteger(float value)
        {
            return (float)RoundToClosestInteger((double)value );
        }

        /// <summary>
        /// Compare double as 'close enough'........
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="epsilon"></param>
        /// <returns></returns>
        public static bool NearlyEqual(double a, double b, double epsilon = DEFAULT_NEARLY_EQUAL_EPSILON)
        {
            double absA = Math.Abs(a);
            double absB = Math.Abs(b);
            double diff = Math.Abs(a - b);
            // Equals is true for NaN against NaN, while == is false.
            if (a.Equals(b))  return true;            
            else if (a == 0 || b == 0 || absA + absB < 2.2250738585072014E-308)
            {
                // a or b is zero or both are extremely close to it, so use absolute error.
                return diff < (epsilon * 2.2250738585072014E-308);
            }
            else
            {
                // Apart from the zero case, the tolerance is absolute and does not scale with the
                // size of a and b.
                return diff < epsilon;
            }
        }
        /// <summary>
        /// 'close enough' is now float based
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="epsilon"></param>
        /// <returns></returns>
        public static bool NearlyEqual(float a, float b, float epsilon = DEFAULT_NEARLY_EQUAL_EPSILON_SINGLE)
        {
            float absA = Math.Abs(a);
            float absB = Math.Abs(b);
            float diff = Math.Abs(a - b);
            // float.Epsilon is the smallest subnormal value, so near zero this test passes only
            // for exact equality.
            if (a.Equals(b)) return true;
            else if (a == 0 || b == 0 || absA + absB < float.Epsilon)
            {
                // a or b is zero or both are extremely close to it, so use absolute error.
                return diff < (epsilon * float.Epsilon);
            }
            else
            {
                return diff < epsilon;
            }

        }
        /// <summary>
        /// Very precise double array compaison
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="epsilon"></param>
        /// <returns></returns>
        public static bool NearlyEqual(double[] a, double[] b, double epsilon = DEFAULT_NEARLY_EQUAL_EPSILON)
        {
            if (a.Length != b.Length)
                return false;
            for (int z = 0; z < a.Length; ++z)
            {
                if (!NearlyEqual(a[z], b[z], epsilon)) return false; 
            }
            return true;
        }
        /// <summary>
        /// Very precise float array compaison
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="epsilon"></param>
        /// <returns></returns>
        public static bool NearlyEqual(float[] a, float[] b, float epsilon = DEFAULT_NEARLY_EQUAL_EPSILON_SINGLE)
        {
            if (a.Length != b.Length) return false;
            for (int z = 0; z < a.Length; ++z)
            {
                if (!NearlyEqual(a[z], b[z], epsilon)) return false;
            }
            return true;
        }
        public static float Sum(float[] arr)
        {
            float sum = 0;
            for (int i = 0; i < arr.Length; ++i)
                sum += arr[i];
            return sum;
        }
        #endregion
        #region Raw File Operations
        /// <summary>
        ///  Open a raw file from a given path
        /// </summary>
        /// <param name="raw_file_name"></param>
        /// <returns></returns>
        public static IRawDataPlus OpenRawFile(string raw_file_name)
        {
            if (!File.Exists(raw_file_name))
            {
               throw new Exception(String.Format("Couldn't open file {0}", raw_file_name));
            }
           
            if (!string.Equals(Path.GetExtension(raw_file_name), ".raw", StringComparison.OrdinalIgnoreCase))
            {
               throw new Exception(String.Format("File should have extension .raw, not {0}",Path.GetExtension(raw_file_name)));
            }
            IRawDataPlus reader = RawFileReaderFactory.ReadFile(raw_file_name);
            if (reader == null || !reader.IsOpen || reader.IsError)
            {
               throw new Exception("There was an issue opening the raw file");              
             }                   
             // The first MS device is always selected, and any other device type throws.
             reader.SelectInstrument(Device.MS, 1);

            if (reader.SelectedInstrument.DeviceType!=Device.MS)
                throw new InvalidOperationException("wrong device");
                
            return reader;
        }      
        #endregion        
        #region Vec/File operations
        /// <summary>
        /// Returns index = lesser of upper bound, in an ordered vector
        /// </summary>
        /// <param name="value"></param>
        /// <param name="vec"></param>
        /// <returns></returns>
        public static int BinarySearch(float value, float[] vec)
        {
            // An empty vector returns 0, which callers cannot use as an index.
            int low = 0, high = vec.Length - 1;
            int index = 0;
            while (low <= high)
            {
                index = low + (high - low) / 2;
                if (vec[index] == value)
                {
                    return index;
                }
                else if (vec[index] < value)
                {
                    low = index + 1;
                }
                else
                {
                    high = index - 1;
                }
            }

            // On a miss this returns the last probe, which can be the neighbour just below or just
            // above the value; it is not strictly the floor.
            return index;
        }

        /// <summary>
        /// Returns index = lesser of upper bound, in an ordered vector
        /// </summary>
        /// <param name="value"></param>
        /// <param name="vec"></param>
        /// <returns></returns>
        public static int BinarySearch(double value, double[] vec)
        {
            int low = 0, high = vec.Length - 1;
            int index = 0;
            while (low <= high)
            {
                index = low + (high - low) / 2;
                if (vec[index] == value)
                {
                    return index;
                }
                else if (vec[index] < value)
                {
                    low = index + 1;
                }
                else
                {
                    high = index - 1;
                }
            }

            return index;
        }

        public static void SaveSpectrumToFile(string file_name, float[] masses,  float[] intensities)
        {
            using (StreamWriter wt = new StreamWriter(file_name))
            {

                int M = masses.Length;
                for (int i = 0; i < M; ++i)
                {
                    // Numbers are written in the current culture's format; intensities must be at
                    // least as long as masses.
                    wt.WriteLine("{0}\t{1}", masses[i], intensities[i]);
                }
            }
        }

        public static void SaveMatrixToFile(string file_name, float[] vec)
        {
            using (StreamWriter wt = new StreamWriter(file_name))
            {
                for (int i = 0; i < vec.Length; ++i)
                {                  
                     wt.WriteLine("{0}", vec[i]);             
                }
            }
        }

        public static void SaveMatrixToFile(string file_name, float[,] mat)
        {
            using (StreamWriter wt = new StreamWriter(file_name))
            {

                int M = Matrix.Rows(mat);
                int N = Matrix.Columns(mat);
                for (int i = 0; i < M; ++i)
                {
                    for (int j = 0; j < N; ++j)
                    {
                        // Each row ends with a tab before "\n", which LoadMatrixFromFile trims
                        // away.
                        wt.Write("{0}\t", mat[i, j]);
                    }
                    wt.Write("\n"); ;
                }
            }
        }

        public static float[,] LoadMatrixFromFile(string file_name)
        {
            if (!File.Exists(file_name))
            {
                throw new ArgumentException(String.Format("Stats file\n\t{0}\n\tdoesn't exist", file_name));
            }
            List<float[]> rows = new List<float[]>();  
            
            using(StreamReader rd = new StreamReader(file_name))
            {
                string row_line;
                var row_width = 0;
                while ((row_line = rd.ReadLine()) != null)
                {
                    // Lines are trimmed so that a trailing tab does not give an empty column. A
                    // blank line becomes one empty cell, and float.Parse then throws.
                    string[] splits = row_line.Trim().TrimEnd('\t').Split('\t');
                    float[] row = Vector.Create<float>(splits.Length, 0.0f);
                    // The width comes from the last row, so a shorter earlier row throws while it
                    // is copied.
                    row_width = splits.Length;
                    for (int i = 0; i < splits.Length; ++i)
                    {
                        row[i] = float.Parse(splits[i]);
                    }
                    rows.Add(row);
                }
                float[,] matrix = Matrix.Create<float>(rows.Count, row_width, 0);
                for (var i = 0; i < rows.Count; ++i)
                {
                    for (var j = 0; j < row_width; ++j)
                    {
                        matrix[i, j] = rows[i][j];
                    }
                }
                return matrix;
            }
        }
        #endregion
    }
}
