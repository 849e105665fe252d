using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.EvtData
{
    // the EventData passed with GlutamateMethodStart event
    // also used as typed data model that is serialized for APPCOMM execution
    [DataContract]
    [Serializable]
    public class GlutamateMethodStartEventData : QUASANIXEventData
    {
        [DataMember]
        public string FastaFilePath { get; set; }

        [DataMember]
        public int Enzyme { get; set; }

        [DataMember]
        public int EnzymeSpecificity { get; set;  }

        [DataMember]
        public int MaxMissedCleavages { get; set; }

        [DataMember]
        public int MaxVariableMods { get; set; }

        /// <summary>
        /// Collections default to null; the parameterless constructor leaves every list and set
        /// unassigned.
        /// </summary>
        [DataMember]
        public List<double> PrecursorNeutralLoss { get; set; }

        [DataMember]
        public int DecoySearchMode { get; set; }

        [DataMember]
        public bool UseCustomFragIons { get; set; }

        [DataMember]
        public List<char> CustomFragIons { get; set; }

        [DataMember]
        public int PrecursorDetectorType { get; set; }

        [DataMember]
        public int ActivationType { get; set; }

        [DataMember]
        public double FragmentIonToleranceDa { get; set; }

        [DataMember]
        public double MaximumSearchTimeMs { get; set; }

        [DataMember]
        public bool MultiPrecursorSearching { get; set; }

        [DataMember]
        public bool IsTargetedSearch { get; set; }

        [DataMember]
        public bool LogResults { get; set;  }

        [DataMember]
        public List<GlutamateModificationEventData> StaticMods { get; set; }

        [DataMember]
        public List<GlutamateModificationEventData> DynamicMods { get; set; }

        /// <summary>
        /// Being a HashSet, a keyword repeated by the sender is kept only once.
        /// </summary>
        [DataMember]
        public HashSet<string> Keywords { get; set; }

        [DataMember]
        public bool UseCommonSettings { get; set; }

        [DataMember]
        public string SearchDescription { get; set; }

        // this allows acquisition logic to inform what filter is active when glutamate is executing... 
        // giving glutamate a way to know if it is running, or if it is not running and should update RTS database references
        [DataMember]
        public int FilterIndex { get; set; }

        /// <summary>
        /// Filter counts travel with the start event so the search side can see how many real-time
        /// and library search filters the method holds.
        /// </summary>
        [DataMember]
        public int NumRTSFilters { get; set; }

        [DataMember]
        public int NumRTLSFilters { get; set; }

        [DataMember]
        public bool RootNodeIsTargeted { get; set; }

        [DataMember]
        public double MaxIsolationWidth { get; set; }

        /// <summary>
        /// Set membership for these entries depends on their own Equals and GetHashCode.
        /// </summary>
        [DataMember]
        public HashSet<GlutamateRTSInstanceEventData> SubInstanceData { get; set; }

        public GlutamateMethodStartEventData()
        {
        }
    }
}
