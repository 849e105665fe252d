/*
 * Turns each incoming centroid scan into a retention-time shift estimate against stored control
 * data. EstimateTime regularizes and optionally Haar-compresses the spectrum, then hands it to the
 * RealTimeCorrector for its scan definition, which returns a chunked cross-correlation once enough
 * grid scans are cached. Cross-correlations from several scan definitions are summed until
 * CrossCorrFinished reports the set complete. The sum is then background-subtracted,
 * median-removed, clamped, normalized, windowed around the expected position and turned into
 * metrics through the validation agent. Every finished cross-correlation and metric is kept so
 * SaveSimulationData can serialize the whole run to a FlatBuffer.
 */
using Brimerel.QUASANIX.Common.SignalProcessing;
using Brimerel.QUASANIX.Glutamate;
using BrimerelFisher.CommonCore.Data.FilterEnums;
using Google.FlatBuffers;
using Accord.Math;
using Accord.Statistics;
using System.IO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace RetentionTimeAlignment
{
   public class RealTimeAlignment
   {
      public int NumEvaluations { get; }
      public ControlParams ControlParams { get; }
      float _time_zero_sec { get; }
      /// <summary>
      /// TestChunkSize minus one half, subtracted from the time index of a scan. Example: with
      /// TestChunkSize 5, a scan at time index 50 gives a mask centre of 45.5, between evaluations
      /// 45 and 46, whose chunks end at control columns 49 and 50.
      /// </summary>
      float _center_offset_idx { get; }
      string _control_file_name { get; }
      /// <summary>
      /// One corrector and one Haar transformer per control scan definition, keyed identically;
      /// EstimateTime rejects any definition that is not in _correctors.
      /// </summary>
      Dictionary<AlignmentScanDefinition, RealTimeCorrector> _correctors = new Dictionary<AlignmentScanDefinition, RealTimeCorrector>();
      Dictionary<AlignmentScanDefinition, HaarTransform> _transformers = new Dictionary<AlignmentScanDefinition, HaarTransform>();
      /// <summary>
      /// Distinct definitions summed into the current estimate; cleared when an estimate completes,
      /// and a count of one marks a fresh start.
      /// </summary>
      HashSet<AlignmentScanDefinition> _accumulated_scans = new HashSet<AlignmentScanDefinition>();
      List<float[]> _processed_cross_correlations = new List<float[]>();
      /// <summary>
      /// Recent finished cross-correlations used as background, trimmed to BackgroundSubtractSize
      /// after each use.
      /// </summary>
      Queue<float[]> _xc_background_queue = new Queue<float[]>();
      List<AlignmentMetrics> _processed_metrics = new List<AlignmentMetrics>();
      /// <summary>
      /// Running sum for the estimate in progress; after completion it holds the processed result
      /// until the next estimate zeroes it in place.
      /// </summary>
      float[] _accumulated_cross_correlation;
      float[] _cross_correlation_mask;
      ValidationAgent _validation_agent;
      RealTimeParams _real_time_params;
      AlignmentScanDefinition _first_scan_def;
      /// <summary>
      /// Stays false until the first control definition opens an estimate, then stays true for the
      /// object's lifetime.
      /// </summary>
      bool _start_latch;
      CrossCorrFinished _cross_corr_finished;

      public RealTimeAlignment(ControlDataAndParams control_data_and_params, RealTimeParams real_time_params)
      {
         _control_file_name = control_data_and_params.ControlFileName;
         ControlParams = control_data_and_params.Params;
         _center_offset_idx = real_time_params.TestChunkSize - 0.5F;
         _real_time_params = real_time_params;
         _validation_agent = new ValidationAgent(control_data_and_params.ValidationParams, real_time_params);

         // Dictionary.Add throws on a repeated scan definition, so the control data must carry
         // distinct definitions.
         var scan_num = 0;
         foreach (var control_data in control_data_and_params.Data)
         {
            if (scan_num == 0)          // correspond to the filter used for simulation
               _first_scan_def = control_data.ScanDef;
            _correctors.Add(control_data.ScanDef, new RealTimeCorrector(control_data, real_time_params, ControlParams.DeltaTimeSec));
            // The transform is sized for that definition's regularized mass grid, which matches
            // the length PreprocessSpectrum produces.
            _transformers.Add(control_data.ScanDef, new HaarTransform(
                 Regularize.ComputeRegularSpectrumSize(control_data.ScanDef.RegularizedFirstMass, control_data.ScanDef.RegularizedLastMass, ControlParams.ExtractStepSizeDa),
                 ControlParams.HaarLevel,
                 ControlParams.HaarType));
            scan_num++;
         }
         _cross_corr_finished = new CrossCorrFinished(ControlParams.ExtractionType, _correctors.Count);

         // NumEvaluations, the shared accumulator and mask lengths, and the time origin all come
         // from the first corrector; other correctors may have a different count, which the
         // Math.Min during accumulation allows for.
         var first_real_time_control = _correctors.First().Value;
         NumEvaluations = first_real_time_control.NumEvaluations;
         _accumulated_cross_correlation = Vector.Create<float>(NumEvaluations, 0);
         _cross_correlation_mask = Vector.Create<float>(NumEvaluations, 0);
         _time_zero_sec = first_real_time_control.RealTimeControl.ControlData.TimeAxisSec[0];
      }

      /// <summary>
      /// Puts centroids onto the definition's fixed mass grid with ExtractStepSizeDa spacing, so
      /// every scan of that definition has the same length; the corrector rejects any length other
      /// than its control row count.
      /// </summary>
      float[] PreprocessSpectrum(RealTimeInputData data, RealTimeCorrector corrector, HaarTransform transformer)
      {
         ControlData control_data = corrector.RealTimeControl.ControlData;
         var intens = Regularize.RegularizeCentroids(data.Masses, data.Intensities, control_data.ScanDef.RegularizedFirstMass, control_data.ScanDef.RegularizedLastMass, ControlParams.ExtractStepSizeDa);

         // Apply the Haar transform to compress the spectrum
         float[] comp_spectrum = intens.Intensities;
         if (ControlParams.HaarLevel > 0)
            comp_spectrum = transformer.Compress(comp_spectrum);

         return comp_spectrum;
      }

      public bool IsControlScanDefinition(AlignmentScanDefinition scan_filter)
      {
         return _correctors.ContainsKey(scan_filter);
      }

      public bool CanStartAccumulating(float[] rxy, AlignmentScanDefinition scan_def)
      {
         if (rxy == null) return false;
         // Before the latch is set, only the first control definition may open an estimate, so
         // accumulation cycles begin in step with it; afterwards any definition with a
         // cross-correlation may open one.
         if (!_start_latch && scan_def != _first_scan_def) return false;
         return true;
      }

      /// <summary>
      /// Fills a flat-topped window exp(-((i - c)·dt)^4 / (4·w^4)) with w = MaskWidthSec. Example:
      /// w of 60 s gives 1 at the centre, about 0.78 at 60 s away and about 0.018 at 120 s away, so
      /// peaks far from the expected time are suppressed.
      /// </summary>
      public void SetMask(float nominal_center_index, float delta_time_sec)
      {
         var four_mask_width_sec_4 = 1 / (4 * Math.Pow(_real_time_params.MaskWidthSec, 4));
         for (var i = 0; i < NumEvaluations; i++)
         {
            var yVal = (float)Math.Exp(-(Math.Pow((i - nominal_center_index) * delta_time_sec, 4)) * four_mask_width_sec_4);
            _cross_correlation_mask[i] = yVal;
         }
      }

      /// <summary>
      /// Returns true only when this scan completes an estimate and a metric is appended. It
      /// returns false while the corrector lacks a full chunk, while waiting for the first
      /// definition, or while more definitions are still needed.
      /// </summary>
      public bool EstimateTimeFromCompressedSpectrum(float[] processed_spectrum, float rt_sec, AlignmentScanDefinition scan_def)
      {
         var watch = new Stopwatch();
         watch.Start();
         var rxy = _correctors[scan_def].GetChunkedCrossCorrelation(rt_sec, processed_spectrum);
         if (CanStartAccumulating(rxy, scan_def))
         {
            _accumulated_scans.Add(scan_def); // Keep track of the scan_defs that have been accumulated for linear estimation. Useful when a master filter is used. 
            if (_accumulated_scans.Count == 1) // If this is the beginning of an estimate...
            {
               _accumulated_cross_correlation = ClearCrossCorrelation(); // ...get rid of last estimate's cross-correlation
               _start_latch = true;
            }
            // Covers a corrector whose evaluation count differs from the shared accumulator
            // length.
            var num_non_zero = Math.Min(rxy.Length, _accumulated_cross_correlation.Length);
            for (var i = 0; i < num_non_zero; i++)
            {
               _accumulated_cross_correlation[i] += rxy[i];
            }

            if (_cross_corr_finished.IsReady(scan_def, _accumulated_scans.Count))
            {
               _accumulated_scans.Clear();
               // Perform background subtraction
               if (_real_time_params.BackgroundSubtractSize > 0 && _validation_agent.IsValid)
               {
                  _xc_background_queue.Enqueue(Vector.Create<float>(_accumulated_cross_correlation));
                  // The newest BackgroundSkipSize entries, including the one just enqueued, are
                  // left out of the mean. Example: a skip of 2 with five queued entries averages
                  // the oldest three.
                  if (_xc_background_queue.Count > _real_time_params.BackgroundSkipSize)
                  {
                     var num_bg = _xc_background_queue.Count - _real_time_params.BackgroundSkipSize;
                     var mean_background = Vector.Create<float>(_accumulated_cross_correlation.Length, 0);
                     for (int i = 0; i < num_bg; i++)
                        Elementwise.Add(mean_background, _xc_background_queue.ElementAt(i), mean_background);
                     Elementwise.Divide(mean_background, (float)num_bg, mean_background);
                     // Negative mean values are clamped in place first, so the subtraction can
                     // only lower the accumulator.
                     Elementwise.Subtract(_accumulated_cross_correlation, ClampToZero(mean_background), _accumulated_cross_correlation);
                  }
                  // Trimming after the mean lets the queue briefly hold one entry more than
                  // BackgroundSubtractSize.
                  RealTimeUtilities.TrimQueue(_xc_background_queue, _real_time_params.BackgroundSubtractSize);
               }

               // Remove the median from the data
               var orig_med = Measures.Median(_accumulated_cross_correlation.ConvertFloatToDouble());
               // Subtracting the median and then clamping leaves only values above the typical
               // level before normalization.
               Elementwise.Subtract(_accumulated_cross_correlation, orig_med, _accumulated_cross_correlation);
               _accumulated_cross_correlation = ClampToZero(_accumulated_cross_correlation);
               _accumulated_cross_correlation.NormalizeToMax();

               // Calculate a center index of the cross-correlation mask that is adjusted for the test chunk size
               // when this value is 0, the center of the mask is at rts
               var nominal_center_index = (rt_sec - _time_zero_sec) / ControlParams.DeltaTimeSec - _center_offset_idx;
               SetMask(nominal_center_index, ControlParams.DeltaTimeSec);
               // Windowing happens after normalization, so the mask can bring the maximum below
               // one.
               Elementwise.Multiply(_accumulated_cross_correlation, _cross_correlation_mask, _accumulated_cross_correlation);

               // This is the simple estimate that is non validated.
               var metrics = MetricUtilities.GetSimpleMetrics(rt_sec, _accumulated_cross_correlation, nominal_center_index, ControlParams.DeltaTimeSec, _real_time_params.ApexWidthThreshold);

               // This is the validated estimate which is cached for real-time support.
               metrics = _validation_agent.UpdateEstimate(metrics, ControlParams.DeltaTimeSec);

               watch.Stop();
               // Ticks divided by Frequency give seconds, and multiplying by 1000 gives
               // milliseconds for the whole call, including the cross-correlation.
               metrics.ElapsedTimeMSec = watch.ElapsedTicks / (float)Stopwatch.Frequency * 1000;

               // Stored per estimate so SaveSimulationData can lay them out as matrix columns.
               _processed_cross_correlations.Add(Vector.Create<float>(_accumulated_cross_correlation));
               _processed_metrics.Add(metrics);

               return true;
            }
         }
         return false;
      }

      public bool EstimateTime(RealTimeInputData data)
      {
         // Double-check to make sure the scan is a good one to simulate with
         if (!IsControlScanDefinition(data.ScanDefinition))
            throw new ArgumentException($"Scan Definition {data.ScanDefinition.ToString()} is not found in the dictionary");

         // Collect quantities for the cross-correlation & call it
         var scan_def = data.ScanDefinition;
         var processed_spectrum = PreprocessSpectrum(data, _correctors[scan_def], _transformers[scan_def]);
         var rt_sec = data.RetentionTimeSec;

         return EstimateTimeFromCompressedSpectrum(processed_spectrum, rt_sec, scan_def);
      }

      /// <summary>
      /// Builds a NumEvaluations × estimates matrix with one stored cross-correlation per column,
      /// and maps metric columns 0 to 9 to named vectors in the order the FlatBuffer call expects.
      /// The buffer is written to a file only when output_names is given. In either case it is read
      /// back and loaded, so the returned list is the serialized form of the metrics.
      /// </summary>
      public List<AlignmentMetrics> SaveSimulationData(OutputNames output_names, bool is_auto_corr_simulation)
      {
         // Create matrices and convert the processed_cross_correlations and metrics to row-oriented matrices
         var num_x_corr = _processed_cross_correlations.Count;
         var cross_correlations_mat = Matrix.Create<float>(NumEvaluations, num_x_corr, 0);
         for (int col = 0; col < num_x_corr; col++)
            cross_correlations_mat.SetColumn(col, _processed_cross_correlations[col]);
         var metrics_mat = MetricUtilities.ConvertToMatrix(_processed_metrics);

         var flat_buffer = new FlatBufferBuilder(1024);
         flat_buffer.Finish(RTSerialization.FBSimulationResult.CreateFBSimulationResult(flat_buffer,
            _real_time_params.GetFlatBuffer(flat_buffer),
            RTSerialization.FBSimulationResult.CreateRtSecVectorBlock(flat_buffer, metrics_mat.GetColumn(0)),
            RTSerialization.FBSimulationResult.CreateNominalCenterSecVectorBlock(flat_buffer, metrics_mat.GetColumn(1)),
            RTSerialization.FBSimulationResult.CreateRawEstimateSecVectorBlock(flat_buffer, metrics_mat.GetColumn(2)),
            RTSerialization.FBSimulationResult.CreateShiftEstimateSecVectorBlock(flat_buffer, metrics_mat.GetColumn(3)),
            RTSerialization.FBSimulationResult.CreateWidthSecVectorBlock(flat_buffer, metrics_mat.GetColumn(4)),
            RTSerialization.FBSimulationResult.CreateShiftEstimateLeftSecVectorBlock(flat_buffer, metrics_mat.GetColumn(5)),
            RTSerialization.FBSimulationResult.CreateShiftEstimateRightSecVectorBlock(flat_buffer, metrics_mat.GetColumn(6)),
            RTSerialization.FBSimulationResult.CreateIsWellFormedVectorBlock(flat_buffer, metrics_mat.GetColumn(7).ConvertFloatToInt()),
            RTSerialization.FBSimulationResult.CreateElapsedTimeMsecVectorBlock(flat_buffer, metrics_mat.GetColumn(8)),
            cross_correlations_mat.Rows(),
            cross_correlations_mat.Columns(),
            RTSerialization.FBSimulationResult.CreateCrossCorrelationsVectorBlock(flat_buffer, cross_correlations_mat.Flatten()),
            ControlParams.DeltaTimeSec,
            RTSerialization.FBSimulationResult.CreateApexHeightVectorBlock(flat_buffer, metrics_mat.GetColumn(9))).Value);
         var bytearray = flat_buffer.SizedByteArray();

         if (output_names != null)
         {
            // Auto-correlation runs go to a separate output file from normal simulation results.
            var output_path = is_auto_corr_simulation ? output_names.AutoCorrSimulationResultFile : output_names.SimulationResultFile;
            using (FileStream writer = new FileStream(output_path, FileMode.Create))
            using (BinaryWriter br = new BinaryWriter(writer)) { br.Write(bytearray); }
            Console.WriteLine($"Writing metrics\n{output_path}\n");
         }

         var fb_deserialized = RTSerialization.FBSimulationResult.GetRootAsFBSimulationResult(flat_buffer.DataBuffer);
         return MetricUtilities.Load(fb_deserialized);
      }

      public void SaveDevelopmentData(string experiment_file_name, bool is_auto_corr_simulation)
      {
         // Results go to the raw-file path derived from the control file name; the returned
         // metrics are discarded.
         var result_dir = FileNameConversions.ConvertFileToRawFile(_control_file_name);
         SaveSimulationData(new OutputNames(result_dir, experiment_file_name, ""), is_auto_corr_simulation);
      }

      /// <summary>
      /// Zeroes the accumulator in place and returns the same array, so the assignment at the call
      /// site keeps the same reference.
      /// </summary>
      float[] ClearCrossCorrelation()
      {
         // cheap hack to clear the xcorr that avoids a dynamic memory allocation
         for (int i = 0; i < _accumulated_cross_correlation.Length; i++)
            _accumulated_cross_correlation[i] = 0;
         return _accumulated_cross_correlation;
      }

      /// <summary>
      /// Modifies the array passed in and returns it, so callers that hold the argument see the
      /// clamped values.
      /// </summary>
      float[] ClampToZero(float[] vec)
      {
         for (int i = 0; i < vec.Length; i++)
            vec[i] = Math.Max(0, vec[i]);
         return vec;
      }

      public AlignmentMetrics GetLastMetric()
      {
         // Returns a default-constructed metric, never null, when nothing has been estimated yet.
         return _processed_metrics.Count > 0 ? _processed_metrics.Last() : new AlignmentMetrics();
      }
   }
}
