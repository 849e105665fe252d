/*
 * Defines the payloads for optimization commands and events. The start command carries one
 * OptimizationStartData per compound. The abort, syringe-change and save-to-database commands have
 * their own payloads. Events report started, changed and completed states as
 * OptimizationStateData, plus compound info, Hyperion results and data-ready results. Types marked
 * DataContract send only their DataMember members through serialization.
 * OptimizationDataReadyEventData, OptimizationGetCompoundIDsEventData and
 * OptimizationPrepareForRunRequestEventData derive from EventData and have no contract attributes.
 * Constructor defaults apply only on plain construction: the data contract serializer does not run
 * constructors, so a deserialized object holds only what the payload carried.
 */
using System;
using System.Collections.Generic;
using Brimerel.QUASANIX.Common.Commands;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.Optimization;
using Brimerel.QUASANIX.Common.Ursa;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Common.Utils;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.CmdData;
using Brimerel.QUASANIX.Common.EvtData;

namespace Brimerel.QUASANIX.Common.Optimization
{
		public class OptimizationDataReadyEventData : EventData
		{
				public OptimizationDataReadyEventData()
				{
						// Starts as an empty list rather than null, so handlers can add IDs
						// straight away.
						IDs = new List<Guid>();
				}

        public List<Guid> IDs { get; set; }
				/// <summary>
				/// Result, ErrorCode and ErrorText have no constructor defaults, so they start as
				/// false, 0 and null.
				/// </summary>
				public bool Result { get; set; }
				public int ErrorCode { get; set; }
				public string ErrorText { get; set; }
				public string RawFileName { get; set; }
				/// <summary>
				/// Each file name is kept separately for the positive and the negative case; any
				/// name not set stays null.
				/// </summary>
				public string XmlFileNamePositive { get; set; }
				public string XmlFileNameNegative { get; set; }
				public string ReportFileNamePositive { get; set; }
				public string ReportFileNameNegative { get; set; }
        /// <summary>
        /// Set on its own, apart from Result, so a report failure can be reported without changing
        /// the overall result.
        /// </summary>
        public bool ReportCreationFailed { get; set; }
		}

		[Serializable]
		[DataContract]
		public class OptimizationStartedEventData : QUASANIXEventData
	  {
        /// <summary>
        /// Not initialized by any constructor, so it is null until the sender assigns a list.
        /// </summary>
        [DataMember]
		    public List<OptimizationStateData> States { get; set; }
        [DataMember]
        public OptimizationInjectionType InjectionType { get; set; }
        [DataMember]
        public string OptimizationDataFolder { get; set; }
    }

		[Serializable]
		[DataContract]
		public class OptimizationStateChangedEventData : QUASANIXEventData
		{
        [DataMember]
			  public OptimizationStateData State { get; set; }
		}

		[Serializable]
		[DataContract]
		public class OptimizationCompletedEventData : QUASANIXEventData
		{
        /// <summary>
        /// Like the started event's list, this is null unless assigned.
        /// </summary>
        [DataMember]
		    public List<OptimizationStateData> States { get; set; }
		}

		[Serializable]
		[DataContract]
		public class OptimizationSyringeChangeRequestedEventData : QUASANIXEventData
		{
        [DataMember]
			  public int SyringeID { get; set; }
		}

        /// <summary>
        /// Called after processing results (method files) by Hyperion (producing the method files) and the Method trigger module (calling Hyperion)
        /// Contains all information to place this data in the new database table.
        /// </summary>
		[Serializable]
		[DataContract]
		public class OptimizationHyperionResultsEventData : QUASANIXEventData
		{
				public OptimizationHyperionResultsEventData()
				{
						// On plain construction Products is an empty list; after deserialization
						// it is whatever the payload carried.
						Products = new List<OptimizationHyperionProducts>();
				}

                [DataMember]
                public Guid ID { get; set; }
                [DataMember]
				public string CompoundName { get; set; }
                [DataMember]
				public double PrecursorMass { get; set; }
                /// <summary>
                /// The optional results are nullable, so a value that is absent stays distinct from
                /// 0; PrecursorMass is always present.
                /// </summary>
                [DataMember]
				public double? OptimizedPrecursorMass { get; set; }
                /// <summary>
                /// Nullable here, while OptimizationHyperionInput.SourceFragmentation is a plain
                /// double.
                /// </summary>
                [DataMember]
				public double? SourceFragmentation { get; set; }             
                [DataMember]
				public int? SLens { get; set; }
                [DataMember]
				public double? SprayVoltage { get; set; }
                [DataMember]
				public double? SprayCurrent { get; set; }
                [DataMember]
				public double? SheathGas { get; set; }
                [DataMember]
				public double? AuxGas { get; set; }
                [DataMember]
				public double? SweepGas { get; set; }
                [DataMember]
				public FAIMS_Mode FAIMSMode { get; set; }
                [DataMember]
				public double? FAIMSGas { get; set; }
                [DataMember]
				public double? FAIMSInnerElectrodeTemp { get; set; }
                [DataMember]
				public double? FAIMSOuterElectrodeTemp { get; set; }
                [DataMember]
				public ePolarity Polarity { get; set; }
                [DataMember]
				public List<OptimizationHyperionProducts> Products { get; set; }
                [DataMember]
				public OptimizationHyperionInput Input { get; set; }  

		}

		[Serializable]
		[DataContract]
		public class OptimizationHyperionProducts
		{
                /// <summary>
                /// ProductMass may be null, while CollisionEnergy and ProductIntensity always hold
                /// a number, 0 by default.
                /// </summary>
                [DataMember]
				public double? ProductMass { get; set; }    
                [DataMember]
				public double CollisionEnergy { get; set; }   
                [DataMember]
				public double ProductIntensity { get; set; }     
		}

		[Serializable]
		[DataContract]
		public class OptimizationHyperionInput
		{
                [DataMember]
				public double Q1PeakWidth { get; set; }
                [DataMember]
				public double Q3PeakWidth { get; set; }
                [DataMember]
				public double CollisionGasPressure { get; set; }
                [DataMember]
				public double SourceFragmentation { get; set; }
                [DataMember]
				public FAIMS_Voltages FAIMSVoltages { get; set; }
                [DataMember]
				public double FAIMSCV { get; set; }
		}

		[Serializable]
		[DataContract]
		public class OptimizationGetCompoundInfoEventData : QUASANIXEventData
		{
        [DataMember]
		    public bool CompoundExists { get; set; }

        [DataMember]
		    public string CompoundName { get; set; }

        [DataMember]
		    public string Formula { get; set; }

        [DataMember]
		    public double NeutralMass { get; set; }
		}

	    [Serializable]
	    [DataContract]
	    public partial class OptimizationGetCompoundInfoCmdData : QUASANIXCommandData
	    {
				[DataMember]
				public string CompoundName { get; set; }
	  }

		[Serializable]
		[DataContract]
		public partial class OptimizationStartCmdData : QUASANIXCommandData
		{
				public OptimizationStartCmdData()
				{
						// Set explicitly to false, so method files are kept unless a caller opts
						// in.
						DeleteMethodFiles = false;
				}

        /// <summary>
        /// No constructor fills this list, so a start command built without it has null compounds
        /// data.
        /// </summary>
        [DataMember]
		    public List<OptimizationStartData> CompoundsData { get; set; }

        [DataMember]
		    public OptimizationInjectionType InjectionType { get; set; }

        [DataMember]
		    public UrsaSolventSettings UrsaSolventSettings { get; set; }

        [DataMember]
		    public List<string> VialsSortOrder { get; set; }

        [DataMember]
		    public bool DeleteMethodFiles { get; set; }

        [DataMember]
		    public string OptimizationDataFolder { get; set; }
		}

		[Serializable]
		[DataContract]
		public partial class OptimizationAbortCmdData : QUASANIXCommandData
		{
		}

		[Serializable]
		[DataContract]
		public partial class OptimizationSyringeChangedCmdData : QUASANIXCommandData
		{
        [DataMember]
		    public bool SyringeReplacedContinue { get; set; }
		}

		[Serializable]
		[DataContract]
		public partial class OptimizationSaveToDBCmdData : QUASANIXCommandData
		{
				public OptimizationSaveToDBCmdData()
				{
						// Same empty-list default as the data-ready event, so IDs to save can be
						// added directly.
						IDs = new List<Guid>();
				}

        [DataMember]
		    public List<Guid> IDs { get; set; }
		}

		public class OptimizationGetCompoundIDsEventData : EventData
		{
				public OptimizationGetCompoundIDsEventData()
				{
						IDs = new List<Guid>();
				}

				public List<Guid> IDs { get; set; }
		}

		public class OptimizationPrepareForRunRequestEventData : EventData
		{
				public OptimizationPrepareForRunRequestEventData()
				{
				    IsInOptimization = false;
                    // Empty rather than null, so consumers can use the name without a null check.
                    RawFileName = string.Empty;
				}

				public string RawFileName { get; set; }
				public bool IsInOptimization { get; set; }
		}

		[Serializable]
		[DataContract]
		public class OptimizationStartData
		{
						public OptimizationStartData()
						{
								// Each new instance gets a fresh Guid; a deserialized instance
								// keeps the ID from the payload instead.
								ID = Guid.NewGuid();
								Vial = string.Empty;
								// Vial and CompoundInfo start empty, not null; the method files,
								// plate info and strip are left unset.
								CompoundInfo = new List<OptimizationCompoundInfo>();
						}

            [DataMember]
            public Guid ID { get; set; }

            [DataMember]
            public List<OptimizationCompoundInfo> CompoundInfo { get; set; }

            [DataMember]
            public string PrimaryMethodFile { get; set; }

            [DataMember]
            public string SecondaryMethodFile { get; set; }
						
						[DataMember]
						public int SyringeID { get; set; }
						
						[DataMember]
						public string Vial { get; set; }

            [DataMember]
						public double InjectionVolume { get; set; }

            [DataMember]
            public UrsaPlateInfo UrsaPlateInfo { get; set; }

            [DataMember]
            public StripId StripId { get; set; }
		}

		[Serializable]
		[DataContract]
		public class OptimizationStateData
		{
            [DataMember]
		        public Guid ID { get; set; }

            [DataMember]
		        public string CompoundName { get; set; }

            [DataMember]
            public OptimizationState State { get; set; }

            [DataMember]
		        public string ReportsFileNamePositive { get; set; }

            [DataMember]
            public string ReportsFileNameNegative { get; set; }

            [DataMember]
            public string RawFileName { get; set; }

            [DataMember]
            public string ReasonOfFailure { get; set; }

            [DataMember]
            public bool OptimizeSource { get; set; }

            /// <summary>
            /// Nullable, so there are three states: not yet known (null), saved (true) and not
            /// saved (false).
            /// </summary>
            [DataMember]
            public bool? DataSaved { get; set; }
		}
}
