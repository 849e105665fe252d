/*
 * Stores the extraction and wavelet settings shared by a control data set and converts them to and
 * from the FlatBuffers FBControlParams table. It also defines a tolerant equality used to decide
 * whether two control sets are compatible. Float fields compare within 0.0001 and SelectedScans
 * acts as a wildcard extraction type, which is why GetHashCode uses only the exactly compared
 * fields.
 */
using Google.FlatBuffers;
using RTSerialization;
using System.Collections.Generic;
using Brimerel.QUASANIX.Common.SignalProcessing;
using Brimerel.QUASANIX.Glutamate;

namespace RetentionTimeAlignment
{
    public class ControlParams
    {
        /// <summary>
        /// Not read by the FlatBuffers constructor, the copy constructor, GetFlatBuffer or Equals,
        /// so it is not serialized, copied or compared here.
        /// </summary>
        public HashSet<AlignmentScanDefinition> SelectedScanDefinitions { get; set; } = new HashSet<AlignmentScanDefinition>();

        public ControlParams(FBControlParams fb_data)
        {
            ExtractStepSizeDa = fb_data.ExtractStepsizeDa;
            DeltaTimeSec = fb_data.DeltaTimeSec;
            HaarLevel = fb_data.HaarLevel;
            // Enum.ToObject converts the stored integers without checking that they name a defined
            // member.
            HaarType = (HaarType)System.Enum.ToObject(typeof(HaarType), fb_data.HaarType);
            ExtractionType = (ExtractionType)System.Enum.ToObject(typeof(ExtractionType), fb_data.ExtractionType);
            MinimumIsolationWidth = fb_data.MinimumIsolationWidth;
        }

        // Minimum isolation window of zero means that everything will be analyzed
        public ControlParams(float extract_stepsize_da = DEFAULT_EXTRACT_SIZE, float delta_time_sec = DEFAULT_DELTA_TIME,
            int haar_level = DEFAULT_HAAR_LEVEL, HaarType haar_type = DEFAULT_HAAR_TYPE,
            ExtractionType extraction_type = DEFAULT_EXTRACTION_TYPE, float minimum_isolation_width = DEFAULT_MINIMUM_ISOLATION_WIDTH)
        {
            ExtractStepSizeDa = extract_stepsize_da;
            DeltaTimeSec = delta_time_sec;
            HaarLevel = haar_level;
            HaarType = haar_type;
            ExtractionType = extraction_type;
            MinimumIsolationWidth = minimum_isolation_width;
        }

        /// <summary>
        /// Copies the scalar settings only; the copy gets its own empty SelectedScanDefinitions
        /// set.
        /// </summary>
        public ControlParams(ControlParams rhs)
        {
            ExtractStepSizeDa = rhs.ExtractStepSizeDa;
            DeltaTimeSec = rhs.DeltaTimeSec;
            HaarLevel = rhs.HaarLevel;
            HaarType = rhs.HaarType;
            ExtractionType = rhs.ExtractionType;
            MinimumIsolationWidth = rhs.MinimumIsolationWidth;
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendLine("ControlParams:");
            sb.AppendLine(string.Format("ExtractStepSizeDa {0:.f4}",ExtractStepSizeDa));
            sb.AppendLine(string.Format("DeltaTimeSec {0:.f4}", DeltaTimeSec));
            sb.AppendLine(string.Format("HaarLevel {0}", HaarLevel));
            sb.AppendLine(string.Format("HaarType {0}", HaarType));
            sb.AppendLine(string.Format("ExtractionType {0}", ExtractionType));
            sb.AppendLine(string.Format("MinimumIsolationWidth {0}", MinimumIsolationWidth));
            return sb.ToString();
        }

        /// <summary>
        /// Default extraction step size, which ConvertMassRange uses as the bin spacing.
        /// </summary>
        private const float DEFAULT_EXTRACT_SIZE = 0.250125f;
        private const float DEFAULT_DELTA_TIME = 0.0f;
        private const int DEFAULT_HAAR_LEVEL = 9;
        /// <summary>
        /// default(HaarType) is the enum's zero value.
        /// </summary>
        private const HaarType DEFAULT_HAAR_TYPE = default(HaarType);
        private const ExtractionType DEFAULT_EXTRACTION_TYPE = ExtractionType.DIA;
        /// <summary>
        /// Public so callers can pass the no-minimum value. GetMS2Data treats any value of zero or
        /// below as no filter.
        /// </summary>
        public const float DEFAULT_MINIMUM_ISOLATION_WIDTH = -1.0f;

        public float ExtractStepSizeDa { get; set; }
        public float DeltaTimeSec { get; set; }
        public int HaarLevel { get; set; }
        public HaarType HaarType { get; set; }
        public ExtractionType ExtractionType { get; set; }
        public float MinimumIsolationWidth { get; set; }

        public Offset<FBControlParams> GetFlatBuffer(FlatBufferBuilder builder)
        {
            // Arguments follow the parameter order of the generated CreateFBControlParams, not the
            // property order, and enums are stored as ints.
            return FBControlParams.CreateFBControlParams(builder, ExtractStepSizeDa, HaarLevel, DeltaTimeSec, (int)HaarType, (int)ExtractionType,MinimumIsolationWidth);
        }

        /// Equality operators
        /// NOTE: The equality operators are dependent on the type of extraction
        /// selected scans require equality of scan definitions, whereas all scans
        /// do not
        public static bool operator ==(ControlParams a1, ControlParams a2)
        {
            // Object casts keep the null checks from calling this operator again.
            if (((object)a1) == null)
                return ((object)a2) == null;
            return a1.Equals(a2);
        }

        public static bool operator !=(ControlParams a1, ControlParams a2)
        {
            return !(a1 == a2);
        }

        public override bool Equals(object obj)
        {
            if ((obj == null) || GetType() != obj.GetType())
            {
                return false;
            }
            ControlParams other = (ControlParams)obj;
            // Extraction types count as matching when they are equal or when either side is
            // SelectedScans. So SelectedScans params equal DIA or AllScans params that have the
            // same other values.
            var all_scan_params_match = (ExtractionType == other.ExtractionType ||
                                         ExtractionType == ExtractionType.SelectedScans ||
                                         other.ExtractionType == ExtractionType.SelectedScans);
            // Float settings use a 0.0001 tolerance through Utilities.NearlyEqual, while the Haar
            // settings must be identical.
            return (Utilities.NearlyEqual(ExtractStepSizeDa, other.ExtractStepSizeDa, 0.0001f) &&
                    Utilities.NearlyEqual(DeltaTimeSec, other.DeltaTimeSec, 0.0001f) &&
                    Utilities.NearlyEqual(MinimumIsolationWidth, other.MinimumIsolationWidth, 0.0001f) &&
                    HaarLevel == other.HaarLevel &&
                    HaarType == other.HaarType &&
                    all_scan_params_match);
        }

        /// <summary>
        /// This is a weird function that is used to unify opposite scan types for correlation comparison
        /// </summary>
        public bool AllButStepSizeEquals(object obj)
        {
            // Compares step size and minimum width within 0.0001, the Haar settings, and an exact
            // extraction type. DeltaTimeSec is not compared, and SelectedScans gets no wildcard.
            if ((obj == null) || GetType() != obj.GetType())
            {
                return false;
            }
            ControlParams other = (ControlParams)obj;
            return (Utilities.NearlyEqual(ExtractStepSizeDa, other.ExtractStepSizeDa, 0.0001f) &&
                    Utilities.NearlyEqual(MinimumIsolationWidth, other.MinimumIsolationWidth, 0.0001f) &&
                    HaarLevel == other.HaarLevel &&
                    HaarType == other.HaarType &&
                    ExtractionType == other.ExtractionType);
        }

        /// <summary>
        /// Hashes only the exactly compared fields, since Equals allows a tolerance on the float
        /// values and lets SelectedScans match any extraction type.
        /// </summary>
        public override int GetHashCode()
        {
            return HaarLevel.GetHashCode() ^
                    HaarType.GetHashCode();
        }
    }
}
