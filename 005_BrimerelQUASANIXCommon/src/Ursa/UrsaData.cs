using System;
using System.Collections.Generic;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.EvtData;
using Brimerel.QUASANIX.Common.Commands;
using Brimerel.QUASANIX.Common.CmdData;
using Brimerel.QUASANIX.Framework.Common;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Utils;

namespace Brimerel.QUASANIX.Common.Ursa
{
	[Serializable]
	[DataContract]
	public class UrsaActionCompletedEvtData : QUASANIXEventData
	{
		/// <summary>
		/// Starts as no error; IsSuccess keeps its default of false until set.
		/// </summary>
		public UrsaActionCompletedEvtData()
		{
			ErrorCode = UrsaErrorCodes.NO_ERROR;
			SystemErrorCode = UrsaSystemErrorCodes.NO_ERROR;
		}

		/// <summary>
		/// Was the action succesfull or not (error occured)?
		/// </summary>
        [DataMember]
		public bool IsSuccess { get; set; }

		/// <summary>
		/// If action failed, which error occured?
		/// </summary>
        [DataMember]
		public UrsaErrorCodes ErrorCode { get; set; }

		/// <summary>
		/// If action failed, which system error occured
		/// </summary>
        [DataMember]
		public UrsaSystemErrorCodes SystemErrorCode { get; set; }

		/// <summary>
		/// Zero maps to NO_ERROR and any other value to SYSTEM_ERROR, and the raw number is stored
		/// as the system code. For example 0 gives (NO_ERROR, 0) and 17 gives (SYSTEM_ERROR, 17).
		/// </summary>
		public void SetSystemErrorCode(ushort errorCode)
		{
			ErrorCode = (errorCode == 0) ? UrsaErrorCodes.NO_ERROR : UrsaErrorCodes.SystemError;
			SystemErrorCode = (UrsaSystemErrorCodes)errorCode;
		}

		/// <summary>
		/// The system error code comes first and the general error code second, so a set system
		/// code hides ErrorCode. Returns 0 when neither is set.
		/// </summary>
		public int GetErrorCode()
		{
			if (SystemErrorCode != UrsaSystemErrorCodes.NO_ERROR)
				return (ushort)SystemErrorCode;

			if (ErrorCode != UrsaErrorCodes.NO_ERROR)
				return (int)ErrorCode;

			return 0;
		}

        /// <summary>
        /// Uses the same order as GetErrorCode. When both codes are NO_ERROR it returns "Unknown
        /// Error", not an empty string, so IsSuccess has to be checked separately.
        /// </summary>
        public string GetErrorMessage()
        {
            if (SystemErrorCode != UrsaSystemErrorCodes.NO_ERROR)
                return EnumConverterUtil.GetEnumDescription(SystemErrorCode);

            if (ErrorCode != UrsaErrorCodes.NO_ERROR)
                return EnumConverterUtil.GetEnumDescription(ErrorCode);

            return "Unknown Error";
        }
	}

	[Serializable]
	[DataContract]
	public class UrsaCommandEventData : QUASANIXEventData
	{
        [DataMember]
		public UrsaCommandType CmdType { get; set; }
        [DataMember]
		public CmdItem CmdItem { get; set; }
        [DataMember]
		public CommandStatus Status { get; set; }
        /// <summary>
        /// A public field rather than a property; it is still serialized because of the DataMember
        /// attribute.
        /// </summary>
        [DataMember]
        public ClientIdentifier ClientID;
	}

	[Serializable]
	[DataContract]
	public class UrsaCommandCompleteEventData : UrsaCommandEventData
	{
		public UrsaCommandCompleteEventData() : base()
		{
			// ErrorCodes starts empty so that a completed command with no errors has a list with
			// zero entries.
			ErrorCodes = new List<int>();
		}

        [DataMember]
		public List<int> ErrorCodes { get; set; }
	}

    [Serializable]
    [DataContract]
    public class UrsaRunCommandWithoutWaitCmdData : QUASANIXCommandData
    {
        [DataMember]
        public Commands.CmdData CmdData;
        [DataMember]
        public UrsaCommandType CmdType;
    }

    [Serializable]
    [DataContract]
    public class UrsaRunCommandWithWaitCmdData : QUASANIXCommandData
    {
        [DataMember]
        public Commands.CmdData CmdData;
        [DataMember]
        public UrsaCommandType CmdType;
    }

    [Serializable]
    [DataContract]
    public class UrsaCancelCommandsWithWaitCmdData : QUASANIXCommandData
    {

    }

    /// <summary>
	/// Ursa current sample properties event data.
	/// </summary>
	[Serializable]
	[DataContract]
	public class UrsaCurrentSampleEvtData : DataStoreEventData
	{
		public UrsaCurrentSampleEvtData()
		{
			CurrentPlate = PlateId.Empty;
			CurrentStrip = StripId.Empty;
			CurrentBarcode = string.Empty;
			PlateType = UrsaPlateType.Sample;
		}

		#region Properties

		/// <summary>
		/// Current ursa plate
		/// </summary>
        [DataMember]
		public PlateId CurrentPlate { get; set; }

		/// <summary>
		/// Strip of the plate
		/// </summary>
        [DataMember]
		public StripId CurrentStrip { get; set; }

		/// <summary>
		/// Barcode of current plate
		/// </summary>
        [DataMember]
		public string CurrentBarcode { get; set; }

		/// <summary>
		/// Plate type
		/// </summary>
        [DataMember]
		public UrsaPlateType PlateType { get; set; }

		#endregion


		/// <summary>
		/// The comparison covers only the four sample fields. Data of another type is passed on to
		/// the base comparison.
		/// </summary>
		public override bool IsDataEqual(EventData data)
		{
			UrsaCurrentSampleEvtData other = data as UrsaCurrentSampleEvtData;
			if (other != null)
			{
				return CurrentPlate == other.CurrentPlate &&
						  CurrentStrip == other.CurrentStrip &&
						  CurrentBarcode == other.CurrentBarcode &&
						  PlateType == other.PlateType;
			}

			// Runs only when data is null or not of this type.
			return base.IsDataEqual(data);
		}
	}

	/// <summary>
	/// Health status of the different ursa modules
	/// </summary>
	[Serializable]
	[DataContract]
	public class UrsaHealthStatusEvtData : DataStoreEventData
	{

		public UrsaHealthStatusEvtData()
		{
			// Each module counts as NotPresent until a status is reported.
			CassetteTransport = UrsaHealthStatus.NotPresent;
			Elevator = UrsaHealthStatus.NotPresent;
			SolventModule = UrsaHealthStatus.NotPresent;
		}

		#region Properties
		/// <summary>
		/// Cassette transport health status
		/// </summary>
        [DataMember]
		public UrsaHealthStatus CassetteTransport { get; set; }

		/// <summary>
		/// Elevator health status
		/// </summary>
        [DataMember]
		public UrsaHealthStatus Elevator { get; set; }

		/// <summary>
		/// Solvent module health status
		/// </summary>
        [DataMember]
		public UrsaHealthStatus SolventModule { get; set; }
		#endregion

		/// <summary>
		/// All three module statuses have to match for the data to be equal.
		/// </summary>
		public override bool IsDataEqual(EventData data)
		{
			UrsaHealthStatusEvtData other = data as UrsaHealthStatusEvtData;
			if (other != null)
			{
				if (CassetteTransport != other.CassetteTransport)
					return false;
				if (Elevator != other.Elevator)
					return false;
				if (SolventModule != other.SolventModule)
					return false;

				return true;
			}

			return base.IsDataEqual(data);
		}
	}

	/// <summary>
	/// Signal the SST has completed the load plate action
	/// </summary>
	[Serializable]
	[DataContract]
	public class UrsaLoadPlateCompletedEvtData : UrsaActionCompletedEvtData
	{
	}

	[Serializable]
	[DataContract]
	public partial class UrsaPrimePumpsCmdData : QUASANIXCommandData
	{
	}

	/// <summary>
	/// Signal the SST has completed prime pumps action
	/// </summary>
	[Serializable]
	[DataContract]
	public class UrsaPrimePumpsCompletedEvtData : UrsaActionCompletedEvtData
	{
	}

	/// <summary>
	/// Signal the SST has completed the read barcodes action
	/// </summary>
	[Serializable]
	[DataContract]
	public class UrsaReadBarcodesCompletedEvtData : UrsaActionCompletedEvtData
	{
	}

	/// <summary>
	/// Ursa system state properties event data.
	/// </summary>
	[Serializable]
	[DataContract]
	public class UrsaSystemStateEventData : DataStoreEventData
	{
		#region Public methods
		public override bool IsDataEqual(EventData data)
		{
			UrsaSystemStateEventData other = data as UrsaSystemStateEventData;
			if (other != null)
			{
				return IsActiveSource == other.IsActiveSource &&
						  IsConnected == other.IsConnected &&
							State == other.State;
			}

			return base.IsDataEqual(data);
		}
		#endregion

		#region Properties

		/// <summary>
		/// Indication if the current source is set to SST
		/// </summary>
        [DataMember]
		public bool IsActiveSource { get; set; }


		/// <summary>
		/// Indication if the SST is connected
		/// </summary>
        [DataMember]
		public bool IsConnected { get; set; }

		/// <summary>
		/// Current state of the SST
		/// </summary>
        [DataMember]
		public UrsaSystemState State { get; set; }
		#endregion

	}

	[Serializable]
	[DataContract]
	public class UrsaUnloadPlateCompletedEvtData : UrsaActionCompletedEvtData
	{
	}
}
