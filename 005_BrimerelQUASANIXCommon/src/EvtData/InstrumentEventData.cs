/*
 * Event payloads for instrument state and results. IonSourceChangedEventData reports the
 * installed, active and sub ion source with two attachment flags. Its parameterless form snapshots
 * those values from SysInfo.Instance, and its IsDataEqual override compares the five fields.
 * ISVMethodResultEventData carries a list of ISVInternalStandardData records. Each record holds
 * the expected, tolerance and observed values for a compound's precursor and product, and can
 * render them as one multi-line string or as a list of lines. All the types are data contracts, so
 * only DataMember members are serialized, and deserialization bypasses the constructors.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable]
    [DataContract]
    public class IonSourceChangedEventData : DataStoreEventData
    {
        /// <summary>
        /// Reads the installed, active and sub source from the SysInfo singleton when the object is
        /// built. APPIAttached is fixed to false and SourceAttached to true, whatever the current
        /// hardware state.
        /// </summary>
        public IonSourceChangedEventData() : base()
        {
            IonSourceType = SysInfo.Instance.InstalledSourceType;
            ActiveIonSource = SysInfo.Instance.ActiveSourceType;
            SubIonSourceType = SysInfo.Instance.SubSourceType;
            APPIAttached = false;
            SourceAttached = true;
        }

        /// <summary>
        /// Constructor for updating source and subsource independently
        /// </summary>
        public IonSourceChangedEventData(eInstalledSourceType ionSourceType, eSourceType activeSource, bool aPPIAttached, bool sourceAttached, eSubSourceType subIonSourceType = eSubSourceType.NoSource) : base()
        {
            // The source, subsource and both attachment flags are set from the arguments.
            // SubIonSourceType defaults to eSubSourceType.NoSource when omitted.
            IonSourceType = ionSourceType;
            ActiveIonSource = activeSource;
            APPIAttached = aPPIAttached;
            SourceAttached = sourceAttached;
            SubIonSourceType = subIonSourceType;
        }

        [DataMember]
        public eInstalledSourceType IonSourceType { get; set; }

        [DataMember]
        public eSourceType ActiveIonSource { get; set; }

        [DataMember]
        public eSubSourceType SubIonSourceType { get; set; }

        [DataMember]
        public bool APPIAttached { get; set; }

        [DataMember]
        public bool SourceAttached { get; set; }

        /// <summary>
        /// Two ion-source payloads are equal only if all five fields match. For example, two
        /// payloads that differ only in SubIonSourceType compare unequal.
        /// </summary>
        public override bool IsDataEqual(EventData data)
        {
            IonSourceChangedEventData changedData = data as IonSourceChangedEventData;
            if (changedData != null)
            {
                return (IonSourceType == changedData.IonSourceType
                    && ActiveIonSource == changedData.ActiveIonSource
                    && APPIAttached == changedData.APPIAttached
                    && SourceAttached == changedData.SourceAttached
                    && SubIonSourceType == changedData.SubIonSourceType);
            }
            // Any argument that is not an IonSourceChangedEventData, including null, falls through
            // to the base class comparison.
            return base.IsDataEqual(data);
        }

        /// <summary>
        /// Reports true for every instance, whatever the field values.
        /// </summary>
        public override bool AlwaysUpdateDataStore
        {
            get
            {
                return true;
            }
        }
    }

    [Serializable]
    [DataContract]
    public class ISVMethodResultEventData : QUASANIXEventData
    {
        public ISVMethodResultEventData()
            : base()
        {
            // The list is created here so code-built results start empty rather than null. A
            // deserialized object gets its list from the data.
            InternalStandardsResults = new List<ISVInternalStandardData>();
        }

        [DataMember]
        public List<ISVInternalStandardData> InternalStandardsResults { get; set; }
    }

    /// <summary>
    /// One internal-standard check result. The expected values come with tolerances and observed
    /// values, grouped for precursor and product, plus SRM intensity and collision energy.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ISVInternalStandardData
    {
        [DataMember]
        public string CompoundName { get; set; }

        [DataMember]
        public double PrecursorMass { get; set; }

        [DataMember]
        public double ExpectedPrecursorResolution { get; set; }

        [DataMember]
        public double ExpectedPrecursorIntensity { get; set; }

        [DataMember]
        public double ProductMass { get; set; }

        [DataMember]
        public double ExpectedProductResolution { get; set; }

        [DataMember]
        public double ExpectedProductIntensity { get; set; }

        [DataMember]
        public double ExpectedSRMIntensity { get; set; }

        [DataMember]
        public double CollisionEnergy { get; set; }

        [DataMember]
        public double PrecursorMassPositionTolerance { get; set; }

        [DataMember]
        public double PrecursorResolutionTolerance { get; set; }

        [DataMember]
        public double PrecursorIntensityTolerance { get; set; }

        [DataMember]
        public double ProductMassPositionTolerance { get; set; }

        [DataMember]
        public double ProductResolutionTolerance { get; set; }

        [DataMember]
        public double ProductIntensityTolerance { get; set; }

        [DataMember]
        public double SRMIntensityTolerance { get; set; }

        [DataMember]
        public double ObservedPrecursorMass { get; set; }

        [DataMember]
        public double ObservedPrecursorResolution { get; set; }

        [DataMember]
        public double ObservedPrecursorCentroidIntensity { get; set; }

        [DataMember]
        public double ObservedProductass { get; set; }

        [DataMember]
        public double ObservedProductResolution { get; set; }

        [DataMember]
        public double ObservedProductCentroidIntensity { get; set; }

        /// <summary>
        /// Builds ten lines, each ended by AppendLine, so the string ends with a newline. The
        /// format "0.0####" shows at least one and up to five decimals, so 2 becomes "2.0" and
        /// 0.123456 becomes "0.12346". The format "0.0##" caps resolution at three decimals.
        /// Numbers use the current culture's decimal separator.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(String.Format("Internal Standard: {0}", CompoundName));
            sb.AppendLine(String.Format("   Precursor mass: {0} ", PrecursorMass.ToString("0.0####")));
            sb.AppendLine(String.Format("      Expected Resolution: {0}, Expected Intensity: {1} ", ExpectedPrecursorResolution.ToString("0.0##"), ExpectedPrecursorIntensity.ToString("0.0####")));
            sb.AppendLine(String.Format("      Mass Position Tolerence: {0}, Resolution Tolerance: {1}, Intensity Tolerance: {2} ", PrecursorMassPositionTolerance.ToString("0.0####"), PrecursorResolutionTolerance.ToString("0.0####"), PrecursorIntensityTolerance.ToString("0.0####")));
            sb.AppendLine(String.Format("      Observed Mass: {0}, Observed Resolution: {1}, Observed Intensity: {2} ", ObservedPrecursorMass.ToString("0.0####"), ObservedPrecursorResolution.ToString("0.0####"), ObservedPrecursorCentroidIntensity.ToString("0.0####")));
            sb.AppendLine(String.Format("   Product mass: {0} ", ProductMass.ToString("0.0####")));
            sb.AppendLine(String.Format("      Expected Resolution: {0}, Expected Intensity: {1}, Expected SRM Intensity: {2} ", ExpectedProductResolution.ToString("0.0##"), ExpectedProductIntensity.ToString("0.0####"), ExpectedSRMIntensity.ToString("0.0####")));
            sb.AppendLine(String.Format("      Mass Position Tolerence: {0}, Resolution Tolerance: {1}, Intensity Tolerance: {2}, SRM Intensity Tolerence {3} ", ProductMassPositionTolerance.ToString("0.0####"), ProductResolutionTolerance.ToString("0.0####"), ProductIntensityTolerance.ToString("0.0####"), SRMIntensityTolerance.ToString("0.0####")));
            sb.AppendLine(String.Format("      Observed Mass: {0}, Observed Resolution: {1}, Observed Intensity: {2} ", ObservedProductass.ToString("0.0####"), ObservedProductResolution.ToString("0.0####"), ObservedProductCentroidIntensity.ToString("0.0####")));
            sb.AppendLine(String.Format("   Collision Energy: {0} ", CollisionEnergy.ToString("0.0####")));
            return sb.ToString();
        }

        /// <summary>
        /// Holds the same values as ToString but returns eleven strings with no newlines. The
        /// product tolerance line is split in two, and the labels read "Mass Pos.", which suits
        /// callers that lay out one entry per row.
        /// </summary>
        public List<String> ToStringList()
        {
            List<String> returnedList = new List<String>();
            returnedList.Add(String.Format("Internal Standard: {0}", CompoundName));
            returnedList.Add(String.Format("   Precursor mass: {0} ", PrecursorMass.ToString("0.0####")));
            returnedList.Add(String.Format("      Expected Resolution: {0}, Expected Intensity: {1} ", ExpectedPrecursorResolution.ToString("0.0##"), ExpectedPrecursorIntensity.ToString("0.0####")));
            returnedList.Add(String.Format("      Mass Pos. Tolerence: {0}, Resolution Tolerance: {1}, Intensity Tolerance: {2} ", PrecursorMassPositionTolerance.ToString("0.0####"), PrecursorResolutionTolerance.ToString("0.0####"), PrecursorIntensityTolerance.ToString("0.0####")));
            returnedList.Add(String.Format("      Observed Mass: {0}, Observed Resolution: {1}, Observed Intensity: {2} ", ObservedPrecursorMass.ToString("0.0####"), ObservedPrecursorResolution.ToString("0.0####"), ObservedPrecursorCentroidIntensity.ToString("0.0####")));
            returnedList.Add(String.Format("   Product mass: {0} ", ProductMass.ToString("0.0####")));
            returnedList.Add(String.Format("      Expected Resolution: {0}, Expected Intensity: {1}, Expected SRM Intensity: {2} ", ExpectedProductResolution.ToString("0.0##"), ExpectedProductIntensity.ToString("0.0####"), ExpectedSRMIntensity.ToString("0.0####")));
            returnedList.Add(String.Format("      Mass Pos. Tolerence: {0}, Resolution Tolerance: {1}, ", ProductMassPositionTolerance.ToString("0.0####"), ProductResolutionTolerance.ToString("0.0####")));
            returnedList.Add(String.Format("         Intensity Tolerance: {0}, SRM Intensity Tolerence {1} ", ProductIntensityTolerance.ToString("0.0####"), SRMIntensityTolerance.ToString("0.0####")));
            returnedList.Add(String.Format("      Observed Mass: {0}, Observed Resolution: {1}, Observed Intensity: {2} ", ObservedProductass.ToString("0.0####"), ObservedProductResolution.ToString("0.0####"), ObservedProductCentroidIntensity.ToString("0.0####")));
            returnedList.Add(String.Format("   Collision Energy: {0} ", CollisionEnergy.ToString("0.0####")));
            return returnedList;
        }
    }
}
