/*
 * Small helpers shared by the alignment classes: queue trimming, the count of chunk offsets a
 * control run allows, and per-offset control norms.
 */
using Accord.Math;
using System.Collections.Generic;
using System;

namespace RetentionTimeAlignment
{
   public static class RealTimeUtilities
   {
      /// <summary>
      /// Drops items from the front until at most trim_size remain, so the newest survive.
      /// </summary>
      public static void TrimQueue<T>(Queue<T> queue, int trim_size = 1)
      {
         while (queue.Count > trim_size)
            queue.Dequeue();
      }

      public static int CalculateNumberOfEvaluations(int total_num_spectra, int chunk_size)
      {
         // Example: 100 spectra and a chunk of 5 give 96 offsets.
         return total_num_spectra - chunk_size + 1;
      }

      public static int CalculateAndValidateNumberOfEvaluations(int total_num_spectra, int chunk_size)
      {
         var num_evals = CalculateNumberOfEvaluations(total_num_spectra, chunk_size);
         if (num_evals <= 0)
            throw new ArgumentException($"With {total_num_spectra} total spectra and {chunk_size} chunk size, num evals {num_evals} is <= 0\nThe rtbin file is too small to be used for Alignment");
         return num_evals;
      }

      /// <summary>
      /// Entry ts is the Frobenius norm of control columns ts to ts + chunk - 1, which pairs with
      /// the chunk norm as the denominator for each offset.
      /// </summary>
      public static float[] CreateNormalizationFactors(ControlData control_data, RealTimeParams realtime_params)
      {
         var num_evals = CalculateAndValidateNumberOfEvaluations(control_data.NumTimeCols, realtime_params.TestChunkSize);
         var normalization = Vector.Create<float>(num_evals, 0);
         for (var ts = 0; ts < num_evals; ts++)
            normalization[ts] = Norm.Frobenius(control_data.Intensities.GetColumns(Vector.Range(ts, ts + realtime_params.TestChunkSize)));
         return normalization;
      }
   }
}
