/*
 * Holds one m/z range's retention-time shift curve as paired arrays of times and shifts in
 * seconds, with FirstMass and LastMass bounding the range. A datum is built from arrays or from a
 * flatbuffer record and written back with GetFlatBuffer. GetShiftForRTSec reads a shift as the
 * median of the shifts inside a small time window, and equality compares both masses and both
 * arrays within a tolerance of 0.0001.
 */
using System;
using System.Linq;
using Accord.Math;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace RetentionTimeAlignment
{
    public class IntrafractionDatum
    {
        private float[] _time_sec = null;
        private float[] _intra_file_shift_sec = null;

        /// <summary>
        /// Half-width in seconds of the window that GetShiftForRTSec takes the median over when no
        /// buffer is given.
        /// </summary>
        private const float DEFAULT_RT_BUFFER = 0.05f;

        public IntrafractionDatum(float first_mass, float last_mass, float[] time_sec, float[] shift_sec)
        {
            FirstMass = first_mass;
            LastMass = last_mass;
            TimeSec = time_sec;
            ShiftSec = shift_sec;
        }

        public IntrafractionDatum(RTSerialization.FBIntraFractionDatum fb_datum)
        {
            FirstMass = fb_datum.FirstMass;
            LastMass = fb_datum.LastMass;
            TimeSec = fb_datum.GetTimeSecArray();
            ShiftSec = fb_datum.GetShiftSecArray();
        }

        public float FirstMass { get; set; }

        public float LastMass { get; set; }

        public float[] TimeSec
        {
            get => _time_sec;
            set => _time_sec = value;
        }

        public float[] ShiftSec
        {
            get => _intra_file_shift_sec;
            set => _intra_file_shift_sec = value;
        }

        /// <summary>
        /// Binary-searches TimeSec for rt_sec − buffer and rt_sec + buffer and takes the median of
        /// ShiftSec between those indices; adding one includes the upper index, and the end is
        /// clamped to the array length. E.g. rt_sec 100 with the default buffer medians the shifts
        /// found between the searches for 99.95 and 100.05. The two arrays are indexed in step, and
        /// TimeSec is expected in ascending order for the search.
        /// </summary>
        public double GetShiftForRTSec(double rt_sec, double buffer = DEFAULT_RT_BUFFER)
        {
            var time_start = Utilities.BinarySearch((float)(rt_sec - buffer), TimeSec);
            var time_end = Math.Min(TimeSec.Length, Utilities.BinarySearch((float)(rt_sec + buffer), TimeSec) + 1);
            var shift = Accord.Statistics.Measures.Median(Utilities.ConvertFloatToDouble(ShiftSec.Get(time_start, time_end)));
            return shift;
        }

        #region METHODS - Flatbuffers

        /// <summary>
        /// Both arrays are written as vectors while the arguments are evaluated, before the table
        /// is created, since a flatbuffer table must refer to children already in the builder.
        /// </summary>
        public Google.FlatBuffers.Offset<RTSerialization.FBIntraFractionDatum> GetFlatBuffer(Google.FlatBuffers.FlatBufferBuilder builder)
        {
            return RTSerialization.FBIntraFractionDatum.CreateFBIntraFractionDatum(builder,
                FirstMass, LastMass,
                RTSerialization.FBIntraFractionDatum.CreateTimeSecVectorBlock(builder, _time_sec),
                RTSerialization.FBIntraFractionDatum.CreateShiftSecVectorBlock(builder, _intra_file_shift_sec));
        }

        #endregion
        #region METHODS - Equals and HashCode

        /// <summary>
        /// Casting to object compares references, so this operator does not call itself; two nulls
        /// are equal, and a null against a non-null is not.
        /// </summary>
        public static bool operator ==(IntrafractionDatum a1, IntrafractionDatum a2)
        {
            if (((object)a1) == null)
            {
                return ((object)a2) == null;
            }

            return a1.Equals(a2);
        }

        public static bool operator !=(IntrafractionDatum a1, IntrafractionDatum a2)
        {
            return !(a1 == a2);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            IntrafractionDatum other = (IntrafractionDatum)obj;
            return
                Utilities.NearlyEqual(FirstMass, other.FirstMass, 0.0001f) &&
                Utilities.NearlyEqual(LastMass, other.LastMass, 0.0001f) &&
                Utilities.NearlyEqual(TimeSec, other.TimeSec, 0.0001f) &&
                Utilities.NearlyEqual(ShiftSec, other.ShiftSec, 0.0001f);
        }

        public override int GetHashCode()
        {
            return FirstMass.GetHashCode() ^ LastMass.GetHashCode() ^ TimeSec.GetHashCode() ^ ShiftSec.GetHashCode();
        }

        #endregion
    }
}
