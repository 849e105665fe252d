/*
 * Holds one control data set with its per-evaluation normalization factors, and projects a
 * spectrum onto every control time column by a dot product with the intensity matrix.
 */
using Accord.Math;
using System.Dynamic;

namespace RetentionTimeAlignment
{
   public class RealTimeControl
   {
      public float[] NormalizationFactors { get; }
      public ControlData ControlData { get; }
      public RealTimeControl(ControlData control_data, RealTimeParams real_time_params)
      {
         ControlData = control_data;
         NormalizationFactors = RealTimeUtilities.CreateNormalizationFactors(control_data, real_time_params);
      }

      public float[] CrossCorrelationComponents(float[] spectrum)
      {
         return Matrix.Dot(spectrum, ControlData.Intensities);
      }
   }
}
