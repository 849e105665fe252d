/*
 * Flat settings bag for a library search: file path, tolerances, time limit, charge range,
 * polarity, activation settings, adduct list, filter counts and many boolean mode switches. It has
 * no logic; each value passes through unchanged as a public read-write DataMember.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.EvtData
{
    // the EventData passed with GlutamateLibrarySearchMethodStart event
    // also used as typed data model that is serialized for APPCOMM execution
    [DataContract]
    [Serializable]
    public class GlutamateLibrarySearchMethodStartEventData : QUASANIXEventData
    {
        [DataMember]
        public string LibraryFilePath { get; set; }
        
        [DataMember]
        public double ActivationEnergyTolerance { get; set; }

        [DataMember]
        public double PrecursorSearchTolerancePpm { get; set; }

        [DataMember]
        public double MaximumSearchTimeMs { get; set; }

        /// <summary>
        /// Detector, activation type and activation mode are plain ints, so nothing in this type
        /// restricts them to valid codes.
        /// </summary>
        [DataMember]
        public int DetectorType { get; set;  }

        [DataMember]
        public int ActivationType { get; set; }

        [DataMember]
        public int ActivationMode { get; set; }

        [DataMember]
        public double[] ActivationEnergy { get; set; }

        [DataMember]
        public bool LogResults { get; set;  }

        /// <summary>
        /// As a HashSet, duplicate keywords collapse to one entry.
        /// </summary>
        [DataMember]
        public HashSet<string> Keywords { get; set; }

        /// <summary>
        /// lowCharge and highCharge are independent; nothing here checks that low does not exceed
        /// high.
        /// </summary>
        [DataMember]
        public int lowCharge { get; set; }

        [DataMember]
        public int highCharge { get; set; }

        /// <summary>
        /// Polarity travels as free text, not as the ePolarity enum used by the calibration items
        /// in this namespace.
        /// </summary>
        [DataMember]
        public string polarity { get; set; }

        [DataMember]
        public bool UseAdductOffsetQuery { get; set; }

        [DataMember]
        public bool MultiPrecursorSearching { get; set; }

        [DataMember]
        public bool IsTargetedSearch { get; set; }

        [DataMember]
        public bool IsSimilaritySearch { get; set; }

        /// <summary>
        /// Holds full GlutamateAdductEventData objects, each with its own formula, mass and
        /// charges.
        /// </summary>
        [DataMember]
        public List<GlutamateAdductEventData> AdductEvents { get; set; }

        [DataMember]
        public bool UseCommonSettings { get; set; }

        [DataMember]
        public string SearchDescription { get; set; }

        [DataMember]
        public bool TMTMode {  get; set; }

        [DataMember]
        public bool SmallMoleculeApplicationMode { get; set; }

        [DataMember]
        public bool ReverseLibrarySearch { get; set; }

        [DataMember]
        public int FilterIndex { get; set; }

        [DataMember]
        public int NumRTSFilters { get; set; }

        [DataMember]
        public int NumRTLSFilters { get; set; }
        [DataMember]
        public bool UseRetentionTimeFilter { get; set; }

        [DataMember]
        public double RetentionTimeTolerance { get; set; }

        [DataMember]
        public bool IsotopicVariantDerivedOffsetMode { get; set; }

        [DataMember]
        public bool EnumerateUnmatchedIons { get; set; }

        [DataMember]
        public bool UseFagmentIonIndex { get; set; }

        [DataMember]
        public int MinimumMatchedPeaks { get; set;  }

        [DataMember]
        public double MinimumLibraryIntensityFraction { get; set; }

        [DataMember]
        public int NumberOfQueryPeaks { get; set; }

        /// <summary>
        /// Assigns nothing: value members start at zero or false, and every reference member,
        /// including Keywords, ActivationEnergy and AdductEvents, starts null.
        /// </summary>
        public GlutamateLibrarySearchMethodStartEventData()
        {
        }
    }
}
