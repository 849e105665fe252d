/*
 * Turns an irregular stream of raw scans for one scan definition into spectra on a fixed time
 * grid, then cross-correlates the latest chunk against a control run. RealTimeCorrector keeps the
 * raw scans since the last grid update, interpolates each newly covered grid time, and projects
 * the result onto all control columns once. InterpolatedScanCache holds the newest TestChunkSize
 * grid scans, oldest first, with a lazily rebuilt index set, time list and combined norm.
 * GetChunkedCrossCorrelation then sums shifted projections and normalizes them into a similarity
 * per control offset.
 */
using Accord.Math;
using Accord.Statistics;
using Brimerel.QUASANIX.Common.SignalProcessing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RetentionTimeAlignment
{
   public class InterpolatedScan : IComparable
   {
      /// <summary>
      /// Orders by grid index only; null sorts before any scan, and a non-InterpolatedScan argument
      /// throws.
      /// </summary>
      public int CompareTo(object obj)
      {
         // If other is not a valid object reference, this instance is greater.
         if (obj == null) return 1;

         InterpolatedScan other = obj as InterpolatedScan;
         if (other == null)
         {
            throw new ArgumentException("Other object is not an InterpolatedScan");
         }
         else
         {
            return GridIndex.CompareTo(other.GridIndex); // This sorts the interpolated grid indices in ascending order since we add them
         }
      }

      public int GridIndex { get; }
      public float GridTimeSec { get; }
      public float[] Spectrum { get; }
      public float[] CrossCorrelationComponents { get; }
      /// <summary>
      /// Squared Euclidean norm of the spectrum, computed once here so the cache can sum it without
      /// reading the spectra again.
      /// </summary>
      public float NormSquared { get; }
      public InterpolatedScan(int grid_index, float grid_time_sec, float[] spectrum, float[] cross_correlation_components)
      {
         GridIndex = grid_index;
         GridTimeSec = grid_time_sec;
         Spectrum = spectrum;
         CrossCorrelationComponents = cross_correlation_components;
         NormSquared = Matrix.Dot(spectrum, spectrum);
      }
   }

   public class InterpolatedScanCache
   {
      /// <summary>
      /// Queue order is insertion order, oldest first; GetChunkedCrossCorrelation depends on this
      /// when it offsets each scan's components.
      /// </summary>
      public Queue<InterpolatedScan> InterpolatedScans { get; set; }
      public List<float> GridTimesSec
      {
         get
         {
            if (_rt_list_is_dirty)
            {
               _rt_list_is_dirty = true;
               _times_sec.Clear();
               foreach (var scan in InterpolatedScans)
                  _times_sec.Add(scan.GridTimeSec);
            }
            return _times_sec;
         }
      }
      /// <summary>
      /// Rebuilt from the queue on the first read after a change and reused until the next change.
      /// </summary>
      public HashSet<int> GridIndices
      {
         get
         {
            if (_index_set_is_dirty)
            {
               _index_set_is_dirty = false;
               _indices.Clear();
               foreach (var scan in InterpolatedScans)
                  _indices.Add(scan.GridIndex);
            }
            return _indices;
         }
      }

      /// <summary>
      /// Square root of the summed squared norms, which is the Euclidean norm of all cached spectra
      /// joined into one vector. Example: two scans with squared norms 9 and 16 give 5.
      /// </summary>
      public float L2Norm
      {
         get
         {
            if (_l2_norm_is_dirty)
            {
               _l2_norm_is_dirty = false;
               _l2_norm = 0;
               foreach (var scan in InterpolatedScans)
               {
                  _l2_norm += scan.NormSquared;
               }
               _l2_norm = (float)Math.Sqrt(_l2_norm);
            }
            return _l2_norm;
         }
      }

      List<float> _times_sec = new List<float>();
      HashSet<int> _indices = new HashSet<int>();
      float _l2_norm;
      int _test_chunk_size;
      int _spectrum_size;
      /// <summary>
      /// All three flags start true so that the first read of each property builds it.
      /// </summary>
      bool _l2_norm_is_dirty = true;
      bool _index_set_is_dirty = true;
      bool _rt_list_is_dirty = true;

      public InterpolatedScanCache(int test_chunk_size, int spectrum_size)
      {
         _test_chunk_size = test_chunk_size;
         _spectrum_size = spectrum_size;
         InterpolatedScans = new Queue<InterpolatedScan>();
         SetFlagsToDirty();
      }
      void SetFlagsToDirty()
      {
         _index_set_is_dirty = true;
         _l2_norm_is_dirty = true;
         _rt_list_is_dirty = true;
      }
      /// <summary>
      /// Keeps only the newest _test_chunk_size scans, dropping them from the front.
      /// </summary>
      public void TrimScans()
      {
         RealTimeUtilities.TrimQueue(InterpolatedScans, _test_chunk_size);
         SetFlagsToDirty();
      }
      /// <summary>
      /// The corrector passes scans in ascending grid order, so enqueuing keeps the queue ordered
      /// by time. The flags are reset only if at least one scan was added.
      /// </summary>
      public void AddScans(List<InterpolatedScan> new_interpolated_scans)
      {
         bool dirty = false;
         foreach (InterpolatedScan new_scan in new_interpolated_scans)
         {
            if (IsNewScan(new_scan))
            {
               InterpolatedScans.Enqueue(new_scan);
               dirty = true;
            }
         }
         if (dirty)
            SetFlagsToDirty();
      }
      /// <summary>
      /// Size is validated first, so a wrongly sized scan throws even when it is a duplicate;
      /// duplicates are found with == against each queued scan.
      /// </summary>
      bool IsNewScan(InterpolatedScan possible_scan)
      {
         ValidateScan(possible_scan);
         foreach (InterpolatedScan interpolated_scan in InterpolatedScans)
         {
            if (interpolated_scan == possible_scan)
               return false;
         }
         return true;
      }
      void ValidateScan(InterpolatedScan possible_scan)
      {
         if (possible_scan.Spectrum.Length != _spectrum_size)
            throw new ArgumentException($"Size of new scan {possible_scan.Spectrum.Length} != expected size {_spectrum_size}");
      }
   }

   public class RealTimeCorrector
   {

      /// <summary>
      /// Raw retention times and their spectra, kept in step. After each grid update both are
      /// trimmed to the newest raw scan, which becomes the left bracket for the next interpolation.
      /// </summary>
      Queue<float> _rt_queue = new Queue<float>();
      Queue<float[]> _spectrum_queue = new Queue<float[]>();
      InterpolatedScanCache _interpolated_scan_cache;
      RealTimeParams RealTimeParams { get; }
      float _delta_time_sec { get; }
      int _size_spectra { get; }
      public int NumEvaluations { get; }
      public RealTimeControl RealTimeControl { get; }
      public RealTimeCorrector(ControlData control_data, RealTimeParams real_time_params, float delta_time_sec)
      {
         RealTimeParams = real_time_params;
         _delta_time_sec = delta_time_sec;
         _size_spectra = control_data.NumMZRows;
         _interpolated_scan_cache = new InterpolatedScanCache(real_time_params.TestChunkSize, _size_spectra);

         RealTimeControl = new RealTimeControl(control_data, real_time_params);
         NumEvaluations = RealTimeUtilities.CalculateAndValidateNumberOfEvaluations(control_data.NumTimeCols, real_time_params.TestChunkSize);
      }

      /// <summary>
      /// Times must not decrease, though an equal time is accepted. The length check keeps every
      /// queued spectrum compatible with the control's m/z rows.
      /// </summary>
      public void AddRawScan(float rt, float[] spectrum)
      {
         if (spectrum.Length != _size_spectra)
            throw new ArgumentException($"Size of input spectrum {spectrum.Length} != expected size {_size_spectra}");
         if (_rt_queue.Count > 0 && rt < RTLast)
            throw new ArgumentException($"RT {rt} is < last RT {RTLast}");
         _rt_queue.Enqueue((float)rt);
         _spectrum_queue.Enqueue(spectrum);
      }

      float RTLast { get { return _rt_queue.Last(); } }
      float RTFirst { get { return _rt_queue.First(); } }

      /// <summary>
      /// Picks grid indices whose time, index·dt, lies within the retained raw times and within the
      /// last TestChunkSize slots ending at the newest scan. Example: dt of 1 s, chunk 3 and raw
      /// times 12.5 and 14.7 give stop 14 and start max(12, 12) = 12; index 12 is dropped as
      /// earlier than 12.5, leaving 13 and 14. Returns null when no raw scan is queued.
      /// </summary>
      public HashSet<int> GetActiveIndices()
      {
         if (_rt_queue.Count == 0) return null;

         // The int cast truncates, so for non-negative times stop_chunk is the last grid slot at
         // or before the newest raw time.
         var stop_chunk = (int)(RTLast / _delta_time_sec);
         var start_chunk = Math.Max((int)(RTFirst / _delta_time_sec), stop_chunk - RealTimeParams.TestChunkSize + 1);

         HashSet<int> chunk_indices = new HashSet<int>();
         for (int index = start_chunk; index <= stop_chunk; index++)
         {
            if (index * _delta_time_sec >= RTFirst)
               chunk_indices.Add(index);
         }

         return chunk_indices;
      }

      /// <summary>
      /// Only grid indices not already cached are interpolated, so each grid time is computed once
      /// even though consecutive raw scans cover overlapping ranges. The raw queues are trimmed
      /// only when something new was added.
      /// </summary>
      public InterpolatedScanCache GetInterpolatedScanCache(float raw_rt, float[] raw_spectrum)
      {
         AddRawScan(raw_rt, raw_spectrum);
         var active_indices = GetActiveIndices();
         if (active_indices != null)
         {
            active_indices.ExceptWith(_interpolated_scan_cache.GridIndices);
            if (active_indices.Count > 0)
            {
               var new_interpolated_scans = new List<InterpolatedScan>();
               foreach (int index_to_add in Vector.Sorted(active_indices.ToArray()))
               {
                  var rt = index_to_add * _delta_time_sec;
                  var new_interpolated_spectrum = InterpolateToTime(rt);
                  new_interpolated_scans.Add(new InterpolatedScan(index_to_add, rt, new_interpolated_spectrum, RealTimeControl.CrossCorrelationComponents(new_interpolated_spectrum)));
               }
               UpdateCaches(new_interpolated_scans);
            }
         }
         return _interpolated_scan_cache;
      }

      void UpdateCaches(List<InterpolatedScan> new_scans)
      {
         _interpolated_scan_cache.AddScans(new_scans);
         // Adding before trimming lets the new scans push the oldest ones out of the chunk.
         _interpolated_scan_cache.TrimScans();
         // The default trim size of one keeps only the latest raw scan.
         RealTimeUtilities.TrimQueue(_rt_queue);
         RealTimeUtilities.TrimQueue(_spectrum_queue);
      }

      /// <summary>
      /// Interpolates every m/z row separately across the queued raw times, gathering that row's
      /// value from each queued spectrum; the cost grows with rows times queued scans.
      /// </summary>
      float[] InterpolateToTime(float rt)
      {
         // Get the raw spectra in the queue and stack them as row vectors
         var interp_spectrum = Vector.Create<float>(_size_spectra, 0);

         Interpolate1D interp1 = new Interpolate1D(_rt_queue.ToArray(), rt);
         for (int i = 0; i < _size_spectra; i++)
         {
            var intens = new float[_spectrum_queue.Count];
            for (int j = 0; j < _spectrum_queue.Count; j++)
               intens[j] = _spectrum_queue.ElementAt(j)[i];
            interp_spectrum[i] = interp1.ProcessPoint(intens);
         }
         return interp_spectrum;
      }

      public float[] GetChunkedCrossCorrelation(float raw_rt, float[] raw_spectrum)
      {
         var scan_cache = GetInterpolatedScanCache(raw_rt, raw_spectrum);
         // No correlation is produced until a full chunk of grid scans exists; the caller reads
         // null as not ready.
         if (scan_cache.InterpolatedScans.Count < RealTimeParams.TestChunkSize)
            return null;

         // Scan k of the chunk, oldest first, contributes its projections on control columns k to
         // k + NumEvaluations - 1. So Rxy[t] sums each scan's match with the control column it
         // would face if the chunk started at column t. Example: 100 control columns and chunk 5
         // give 96 evaluations, and the fifth scan uses columns 4 to 99.
         var chunk_running_start = 0;
         var Rxy = Vector.Create<float>(NumEvaluations, 0);
         foreach (InterpolatedScan scan in scan_cache.InterpolatedScans)
         {
            var sub_Rxy = Matrix.Get<float>(scan.CrossCorrelationComponents, chunk_running_start, chunk_running_start + NumEvaluations);
            Elementwise.Add(Rxy, sub_Rxy, Rxy);
            chunk_running_start += 1;
         }

         // Normalize the cross-correlation by the norm squared of the spectra in the chunk.
         var norm = scan_cache.L2Norm;
         for (int index = 0; index < NumEvaluations; index++)
         {
            var normalized_magnitude = norm * RealTimeControl.NormalizationFactors[index];
            Rxy[index] = (normalized_magnitude > 0.0) ? Rxy[index] / normalized_magnitude : 0;
         }
         return Rxy;
      }
   }
}
