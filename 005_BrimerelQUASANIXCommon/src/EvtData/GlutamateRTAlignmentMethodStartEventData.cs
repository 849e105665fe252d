/*
 * Defines a scan-parameter record and the payload that carries a set of them.
 * MethodParamsForAlignmentParams matches its four byte settings exactly and its six float settings
 * within an absolute 0.001 through NearlyEqual. Its hash uses only the byte settings, which keeps
 * it consistent with that tolerant Equals inside a HashSet.
 * GlutamateRTAlignmentMethodStartEventData pairs such a set with a control-data path, a start
 * time, a method time and a logging flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [DataContract]
    [Serializable]
    public class MethodParamsForAlignmentParams : QUASANIXEventData
    {
        //the threshold to decide whether two values are equals for acquisition
        private const double COMPARISON_TOLERANCE = 0.001;
        /// <summary>
        /// Default tolerance for NearlyEqual when the caller passes none; Equals passes
        /// COMPARISON_TOLERANCE instead.
        /// </summary>
        public const double DEFAULT_NEARLY_EQUAL_EPSILON = 1E-12;
        public const float DEFAULT_NEARLY_EQUAL_EPSILON_SINGLE = 1E-04f;

        [DataMember]
        public byte MSOrder { get; set; }

        [DataMember]
        public byte ActivationType { get; set; }

        [DataMember]
        public byte Analyzer { get; set; }

        [DataMember]
        public byte Polarity { get; set; }

        [DataMember]
        public float PrecursorMz { get; set; }

        [DataMember]
        public float CollisionEnergy { get; set; }

        [DataMember]
        public float IsolationWidth { get; set; }

        [DataMember]
        public float FirstMass { get; set; }

        [DataMember]
        public float LastMass { get; set; }

        [DataMember]
        public float FAIMSCV { get; set; }

        public MethodParamsForAlignmentParams(byte ms_order, byte activation_type, byte analyzer,
            byte polarity, float precursor_mz, float collision_energy, float isolation_width,
            float first_mass, float last_mass, float faims_cv)
        {
            MSOrder = ms_order;
            ActivationType = activation_type;
            Analyzer = analyzer;
            Polarity = polarity;
            PrecursorMz = precursor_mz;
            CollisionEnergy = collision_energy;
            IsolationWidth = isolation_width;
            FirstMass = first_mass;
            LastMass = last_mass;
            FAIMSCV = faims_cv;
        }

        /// <summary>
        /// Builds one line of label and value pairs, each prefixed with a tab, listing Analyzer
        /// before ActivationType, unlike the constructor order.
        /// </summary>
        public override string ToString()
        {
            var bld = new System.Text.StringBuilder();

            bld.Append($"\tMS Order {MSOrder.ToString()}");
            bld.Append($"\tAnalyzer {Analyzer.ToString()}");
            bld.Append($"\tActivationType {ActivationType.ToString()}");
            bld.Append($"\tPolarity {Polarity.ToString()}");
            bld.Append($"\tPrecursorMz {PrecursorMz.ToString():.4f}");
            bld.Append($"\tCollisionEnergy {CollisionEnergy.ToString():.2f}");
            bld.Append($"\tIsolationWidth {IsolationWidth.ToString():.2f}");
            bld.Append($"\tFirstMass {FirstMass.ToString():.4f}");
            bld.Append($"\tLastMass {LastMass.ToString():.4f}");
            bld.Append($"\tFAIMS CV {FAIMSCV.ToString():.2f}");

            return bld.ToString();
        }

        /// <summary>
        /// Casting to object compares references and avoids recursing into this operator. Two nulls
        /// are equal, and a null left side with a non-null right side is not; otherwise Equals
        /// decides and returns false for a null right side.
        /// </summary>
        public static bool operator ==(MethodParamsForAlignmentParams a1, MethodParamsForAlignmentParams a2)
        {
           
            if ((object)a1 == null)
                return ((object)a2 == null);

            return a1.Equals(a2);
        }

        public static bool operator !=(MethodParamsForAlignmentParams a1, MethodParamsForAlignmentParams a2)
        {
            return !(a1 == a2);
        }

        /// <summary>
        /// Returns true for values that Equals matches, which includes two NaNs. Otherwise it uses
        /// an absolute difference: diff must be below epsilon, or below epsilon times the smallest
        /// normal double when either value is zero or both are that tiny. With epsilon 0.001, 120.0
        /// and 120.0005 give diff 0.0005 and match. 0 and 0.0005 take the zero branch, whose limit
        /// is about 2.2e-311, so they do not match. A NaN against a number gives a NaN diff, so the
        /// comparison fails.
        /// </summary>
        public static bool NearlyEqual(double a, double b, double epsilon = DEFAULT_NEARLY_EQUAL_EPSILON)
        {
            const double minNormal = 2.2250738585072014E-308d;
            double absA = Math.Abs(a);
            double absB = Math.Abs(b);
            double diff = Math.Abs(a - b);

            if (a.Equals(b))
            { // shortcut, handles infinities
                return true;
            }

            if (a == 0 || b == 0 || (absA + absB) < minNormal)
            {
                // a or b is zero or both are extremely close to it
                return diff < (epsilon * minNormal);
            }

            return diff < epsilon;
        }

        public override bool Equals(object obj)
        {
            // Check for null values and compare run-time
            // types.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            MethodParamsForAlignmentParams p = (MethodParamsForAlignmentParams)obj;

            // Byte members must match exactly, and each float is widened to double and compared
            // within COMPARISON_TOLERANCE. For example, PrecursorMz 500.0 and 500.0005 match, but
            // 500.0 and 500.002 do not. The tolerance is not transitive: a can match b and b can
            // match c while a does not match c.
            return (MSOrder == p.MSOrder) &&
                   (Analyzer == p.Analyzer) &&
                   (ActivationType == p.ActivationType) &&
                   (Polarity == p.Polarity) &&
                   (NearlyEqual(CollisionEnergy, p.CollisionEnergy, COMPARISON_TOLERANCE)) &&
                   (NearlyEqual(PrecursorMz, p.PrecursorMz, COMPARISON_TOLERANCE)) &&
                   (NearlyEqual(FirstMass, p.FirstMass, COMPARISON_TOLERANCE)) &&
                   (NearlyEqual(LastMass, p.LastMass, COMPARISON_TOLERANCE)) &&
                   (NearlyEqual(IsolationWidth, p.IsolationWidth, COMPARISON_TOLERANCE)) &&
                   (NearlyEqual(FAIMSCV, p.FAIMSCV, COMPARISON_TOLERANCE));
        }

        /// <summary>
        /// Hashes only the exactly compared fields, since Equals allows a tolerance on the float
        /// values; equal-by-tolerance entries therefore always hash the same.
        /// </summary>
        public override int GetHashCode()
        {
            // byte.GetHashCode returns the value itself, so swapped fields collide. MSOrder 1 with
            // Analyzer 2 and MSOrder 2 with Analyzer 1 both give 3, and two equal fields cancel to
            // 0.
            return MSOrder.GetHashCode() ^
                   Analyzer.GetHashCode() ^
                   ActivationType.GetHashCode() ^
                   Polarity.GetHashCode();
        }
    }


    // the EventData passed with GlutamateRTAlignmentMethodStart event
    // also used as typed data model that is serialized for APPCOMM execution
    [DataContract]
    [Serializable]
    public class GlutamateRTAlignmentMethodStartEventData : QUASANIXEventData
    {
        [DataMember]
        public string ControlDataFilePath { get; set; }

        [DataMember]
        public double MinimumStartTimeMin { get; set; }

        [DataMember]
        public bool LogResults { get; set; }

        /// <summary>
        /// Duplicate detection in this set relies on the tolerant Equals above.
        /// </summary>
        [DataMember]
        public HashSet<MethodParamsForAlignmentParams> ScanParams { get; set; }

        [DataMember]
        public double MethodTimeMin { get; set; }

        /// <summary>
        /// Leaves ScanParams and ControlDataFilePath null and the numbers zero, so a caller must
        /// create the set before adding parameters.
        /// </summary>
        public GlutamateRTAlignmentMethodStartEventData()
        {
        }
    }
}
