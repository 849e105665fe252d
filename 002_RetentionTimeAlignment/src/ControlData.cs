/*
 * Holds a control run as a 2-D intensity matrix, with one row per m/z point and one column per
 * retention time in seconds, together with its scan definition. It can be built from a list of
 * per-time spectra, from a ready matrix, or from a flatbuffer written by GetFlatBuffer. That
 * buffer stores the matrix flattened in row-major order, so the reading constructor can reshape it
 * back. Equality compares the scan definitions and all three arrays within a small tolerance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Glutamate;
using Brimerel.QUASANIX.Common.SignalProcessing;
using Accord.Math;
using Google.FlatBuffers;
using RTSerialization;

namespace RetentionTimeAlignment
{
    public class ControlData
    {
        #region CLASS MEMBERS
        private float[,] _intensities;
        private float[] _mz_axis;
        private float[] _time_sec; 
        #endregion

        #region FLATBUFFERS
        /// <summary>
        /// C# evaluates every argument before the create call runs, so the three vectors and the
        /// nested scan-definition table are all written into the builder ahead of the control-data
        /// table itself.
        /// </summary>
        public Offset<FBControlData> GetFlatBuffer(FlatBufferBuilder builder)
        {
            // Row-major flattening of a 2 × 3 matrix writes the three time values of row 0, then
            // those of row 1. The reading constructor must reshape with the same order and
            // dimensions.
            Offset<FBControlData> fbuff = FBControlData.CreateFBControlData(
                    builder,
                    FBControlData.CreateMzAxisVectorBlock(builder, _mz_axis),
                    FBControlData.CreateTimeSecVectorBlock(builder, _time_sec),
                    FBControlData.CreateIntensitiesVectorBlock(builder, _intensities.Flatten(MatrixOrder.CRowMajor)),
                    ScanDef.GetFlatBuffer(builder));

            return fbuff;
        }
        #endregion

        #region ACCESSORS

        public AlignmentScanDefinition ScanDef { get; set; }

        /// <summary>
        /// Intensities with num mz = MZAxis.Length and num times = TimeAxis.Length
        /// </summary>
        public float[,] Intensities
        {
            get => _intensities;
            set => _intensities = value;
        }

        public float[] MZAxis => _mz_axis;

        public int NumMZRows => MZAxis.Length;

        public float[] TimeAxisSec
        {
            get => _time_sec;
            set => _time_sec = value;
        }

        public int NumTimeCols => _time_sec.Length; 
        #endregion

        #region CONSTRUCTORS
        public ControlData(FBControlData control_data, ControlParams control_params)
        {
            // The axes must be assigned before the reshape, since NumMZRows and NumTimeCols read
            // their lengths. For example, a 100-point m/z axis and 3 time points reshape 300
            // values into 100 rows of 3.
            _mz_axis = control_data.GetMzAxisArray();
            _time_sec = control_data.GetTimeSecArray();
            _intensities = control_data.GetIntensitiesArray().Reshape(NumMZRows, NumTimeCols, MatrixOrder.CRowMajor);
            // Regularized masses are recomputed from the given control parameters, because the
            // scan-definition buffer does not store them.
            ScanDef = new AlignmentScanDefinition(control_data.ScanDef.Value, control_params);
        }

        /// <summary>
        /// Builds the intensity matrix from a set of spectra, one spectrum per time point
        /// </summary>
        public ControlData(float[] mz_axis, float[] time_axis, List<float[]> set_of_spectra, AlignmentScanDefinition scan_def)
        {
            _mz_axis = mz_axis;
            _time_sec = time_axis;
            ScanDef = scan_def;

            // Checked before the first spectrum is indexed below, which would otherwise fail on an
            // empty list.
            if (set_of_spectra.Count == 0) 
            {
                throw new ArgumentException("No spectra were in the set");
            }

            // Only the first spectrum's length sets the row count. For example, three spectra of
            // 100 points against a 3-entry time axis give a 100 × 3 matrix.
            int row_size = set_of_spectra[0].Count();
            int col_size = set_of_spectra.Count;

            if (row_size != _mz_axis.Length)
            {
                throw new ArgumentException(string.Format("MZ axis has size {0} but intensities matrix has num rows {1}", _mz_axis.Length, row_size));
            }

            if (col_size != _time_sec.Length)
            {
                throw new ArgumentException(string.Format("Time axis has size {0} but intensities matrix has num cols {1}", _time_sec.Length, col_size));
            }

            _intensities = Matrix.Create<float>(row_size, col_size, 0);

            for (int col_index = 0; col_index < col_size; col_index++)
            {
                // Each spectrum becomes one column, so column i holds the intensities at time
                // _time_sec[i].
                _intensities.SetColumn(col_index, set_of_spectra[col_index]);
            }

        }
        /// <summary>
        /// Uses an existing intensity matrix
        /// </summary>
        public ControlData(float[] mz_axis, float[] time_axis, float[,] intensities, AlignmentScanDefinition scan_def)
        {
            // Stores the given references as they are, with no shape checks. The matrix must
            // already have as many rows as the m/z axis and as many columns as the time axis.
            _mz_axis = mz_axis;
            _time_sec = time_axis;
            _intensities = intensities;
            ScanDef = scan_def;
        }
        #endregion


        #region OPERATIONS

        public static Boolean operator ==(ControlData a1, ControlData a2)
        {
            if (ReferenceEquals(a1, null))
            {
                return ReferenceEquals(a2, null);
            }
            return a1.Equals(a2);
        }

        public static Boolean operator !=(ControlData a1, ControlData a2)
        {
            return !(a1 == a2);
        }

        public override Boolean Equals(System.Object obj)
        {
            if (ReferenceEquals(obj, null) || GetType() != obj.GetType())
            {
                return false;
            }

            ControlData p = (ControlData)obj;
            // ScanDef is compared through the AlignmentScanDefinition == operator, so two null
            // definitions match and non-null ones use its tolerant Equals. The matrices are
            // compared as row-major flattened arrays with a 1e-4 tolerance.
            return (this.ScanDef == p.ScanDef)
                        && Utilities.NearlyEqual(this.MZAxis, p.MZAxis, 1e-4F)
                        && Utilities.NearlyEqual(this.TimeAxisSec, p.TimeAxisSec, 1e-4F)
                        && Utilities.NearlyEqual(this.Intensities.Flatten(MatrixOrder.CRowMajor), p.Intensities.Flatten(MatrixOrder.CRowMajor), 1e-4F);

        }

        public override int GetHashCode()
        {
            return ScanDef.GetHashCode()
                ^ MZAxis.GetHashCode()
                ^ TimeAxisSec.GetHashCode()
                ^ Intensities.GetHashCode();
        } 
        #endregion
    } // End class ControlData
}
