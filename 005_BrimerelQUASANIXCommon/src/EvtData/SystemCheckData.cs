/*
 * Defines the payloads of a system check: a begin record, an end record, a per-calibrant result
 * and a per-iteration summary of scores. The per-calibrant result holds expected, tolerance,
 * observed, deviation and score values for each measured quantity. All four types derive from
 * SystemCheckData, whose KnownType list lets the data contract serializer carry any of them where
 * the base type is declared. The per-calibrant and per-iteration records both carry SessionId and
 * iteration fields.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(SystemCheckBeginData))]
    [KnownType(typeof(SystemCheckEndData))]
    [KnownType(typeof(SystemCheckCalibrantResultData))]
    [KnownType(typeof(SystemCheckIterationResultData))]
    public class SystemCheckData : QUASANIXEventData
    {
        /// <summary>
        /// EventID has no DataMember attribute, so data contract serialization does not write it
        /// and it arrives as 0 after deserialization. Only serialization driven by the Serializable
        /// attribute carries it.
        /// </summary>
        public ushort EventID { get; set; }
    }

    [Serializable]
    [DataContract]
    public class SystemCheckBeginData : SystemCheckData
    {
        [DataMember]
        public Initiator initiator { get; set; }
    }

    [Serializable]
    [DataContract]
    public class SystemCheckEndData : SystemCheckData
    {
        /// <summary>
        /// The end record repeats the initiator alongside the overall result, a score and a numeric
        /// error code.
        /// </summary>
        [DataMember]
        public Initiator initiator { get; set; }
        [DataMember]
        public SystemCheckResult result { get; set; }
        [DataMember]
        public double score { get; set; }
        [DataMember]
        public UInt16 errorCode { get; set; }
    }

    [Serializable]
    [DataContract]
    public class SystemCheckCalibrantResultData : SystemCheckData
    {
        [DataMember]
        public Guid SessionId { get; set; }
        [DataMember]
        public int iteration { get; set; }
        [DataMember]
        public string compoundName { get; set; }
        [DataMember]
        public double collisionEnergy { get; set; }

        /// <summary>
        /// Each measured quantity uses the same five-field group: expected value, tolerance,
        /// observed value, deviation and score. This group covers precursor mass, and the groups
        /// below follow the same layout for precursor intensity and peakwidth, product mass,
        /// intensity and peakwidth, and SRM intensity.
        /// </summary>
        [DataMember]
        public double expectedPrecursorMass { get; set; }
        [DataMember]
        public double precursorMassTolerance { get; set; }
        [DataMember]
        public double observedPrecursorMass { get; set; }
        [DataMember]
        public double precursorMassDeviation { get; set; }
        [DataMember]
        public double precursorMassScore { get; set; }

        [DataMember]
        public double expectedPrecursorIntensity { get; set; }
        [DataMember]
        public double precursorIntensityTolerance { get; set; }
        [DataMember]
        public double observedPrecursorIntensity { get; set; }
        [DataMember]
        public double precursorIntensityDeviation { get; set; }
        [DataMember]
        public double precursorIntensityScore { get; set; }

        [DataMember]
        public double expectedPrecursorPeakwidth { get; set; }
        [DataMember]
        public double precursorPeakwidthTolerance { get; set; }
        [DataMember]
        public double observedPrecursorPeakwidth { get; set; }
        [DataMember]
        public double precursorPeakwidthDeviation { get; set; }
        [DataMember]
        public double precursorPeakwidthScore { get; set; }

        [DataMember]
        public double expectedProductMass { get; set; }
        [DataMember]
        public double productMassTolerance { get; set; }
        [DataMember]
        public double observedProductMass { get; set; }
        [DataMember]
        public double productMassDeviation { get; set; }
        [DataMember]
        public double productMassScore { get; set; }

        [DataMember]
        public double expectedProductIntensity { get; set; }
        [DataMember]
        public double productIntensityTolerance { get; set; }
        [DataMember]
        public double observedProductIntensity { get; set; }
        [DataMember]
        public double productIntensityDeviation { get; set; }
        [DataMember]
        public double productIntensityScore { get; set; }

        [DataMember]
        public double expectedProductPeakwidth { get; set; }
        [DataMember]
        public double productPeakwidthTolerance { get; set; }
        [DataMember]
        public double observedProductPeakwidth { get; set; }
        [DataMember]
        public double productPeakwidthDeviation { get; set; }
        [DataMember]
        public double productPeakwidthScore { get; set; }

        [DataMember]
        public double expectedSRMIntensity { get; set; }
        [DataMember]
        public double srmIntensityTolerance { get; set; }
        [DataMember]
        public double observedSRMIntensity { get; set; }
        [DataMember]
        public double srmIntensityDeviation { get; set; }
        [DataMember]
        public double srmIntensityScore { get; set; }

        /// <summary>
        /// These four fields summarise the calibrant outside the per-quantity groups.
        /// </summary>
        [DataMember]
        public double overallScore { get; set; }
        [DataMember]
        public UInt16 errorCode { get; set; }
        [DataMember]
        public string ErrorMessage { get; set; }
        [DataMember]
        public SystemCheckResult result { get; set; }
    }

    [Serializable]
    [DataContract]
    public class SystemCheckIterationResultData : SystemCheckData
    {
        [DataMember]
        public Guid SessionId { get; set; }
        /// <summary>
        /// Unlike in the begin and end records, the initiator here is a plain string rather than an
        /// Initiator value.
        /// </summary>
        [DataMember]
        public string Initiator { get; set; }
        [DataMember]
        public int iteration { get; set; }
        [DataMember]
        public SystemCheckResult result { get; set; }
        [DataMember]
        public double overallScore { get; set; }
        /// <summary>
        /// These seven scores mirror the score fields of SystemCheckCalibrantResultData, without
        /// the expected, observed, tolerance and deviation values.
        /// </summary>
        [DataMember]
        public double precursorMassScore { get; set; }
        [DataMember]
        public double precursorIntensityScore { get; set; }
        [DataMember]
        public double precursorPeakwidthScore { get; set; }
        [DataMember]
        public double productMassScore { get; set; }
        [DataMember]
        public double productIntensityScore { get; set; }
        [DataMember]
        public double productPeakwidthScore { get; set; }
        [DataMember]
        public double srmIntensityScore { get; set; }
    }
}
