namespace Brimerel.QUASANIX.Common.Gateshead
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Common.CmdData;
    using Brimerel.QUASANIX.Common.Config;
    using Brimerel.QUASANIX.Common.ResourceAccess;
    using Brimerel.QUASANIX.Common.Utils;
    using Brimerel.QUASANIX.Common.EvtData;
    using Brimerel.QUASANIX.Common.Devices;
    using Brimerel.QUASANIX.Common.TFComm;

    using Brimerel.QUASANIX.Framework.Common;
    using Brimerel.QUASANIX.Framework.TFComm;
    using Brimerel.QUASANIX.Framework;


    public sealed class GHInfo
    {
        #region Data members

        /// <summary>
        /// Backing field of GHInfo instance
        /// </summary>
        private static readonly Lazy<GHInfo> instance = new Lazy<GHInfo>(() => new GHInfo());

        #endregion

        /// <summary>
        /// Private so that Instance is the only way to get this object.
        /// </summary>
        private GHInfo()
        {
        }

        /// <summary>
        /// Gets GHInfo instance.
        /// </summary>
        public static GHInfo Instance
        {
            get { return instance.Value; }
        }

        /// <summary>
        /// Holds an identifier and a name as a tuple; nothing in this class reads or sets it.
        /// </summary>
        public (string ID, string Name) DeviceInfo { get; set; }

        /// <summary>
        /// Checks if Gateshead is connected.
        /// </summary>
        /// <returns>Returns true if Gateshead is connected. Otherwise, returns false.</returns>
        public bool IsGHConnected()
        {
            if (!QUASANIXClient.Instance.IsConnected)
            {
                return false;
            }
            // The link to the client is checked first so the data store is only read while the
            // client reports a connection; a stored Connected state alone is not enough.
            return QUASANIXClient.Instance.QUASANIXCommClient.GetDataStoreData<GHDeviceStatusEvtData>().CommunicationStatus == ConnectionStatus.Connected;
        }

        /// <summary>
        /// Method to check wether card is inserted or not
        /// </summary>
        /// <param name="location">Location of the card</param>
        /// <returns>True if card is inserted else false</returns>
        public bool IsCardInserted(GatesheadCardLocation location)
        {
            // The status dictionary indexer throws KeyNotFoundException when the data store holds
            // no entry for this location, for example before any status event for it has arrived.
            return QUASANIXClient.Instance.QUASANIXCommClient.GetDataStoreData<GHCardStatusEvtData>().Status[location].IsInserted;
        }

        /// <summary>
        /// Checks whether card is ready to use or not
        /// </summary>
        /// <param name="location">Caard location</param>
        /// <returns>true if card is ready else false</returns>
        public bool IsCardReadyToUse(GatesheadCardLocation location)
        {
            return QUASANIXClient.Instance.QUASANIXCommClient.GetDataStoreData<GHCardStatusEvtData>().Status[location].IsReadyToUse;
        }

        /// <summary>
        /// Checks all available Gateshead card are in ready to use state
        /// </summary>
        /// <returns>Returns true if all the cards are in ready to use state. Otherwise, returns false</returns>
        public bool AreGHCardsReadyToUse()
        {
            //For Californium both the locations are having the card if cardStatus is changed to ready to use for one of the locations
            //Currently first priority given for the right cartridge.
            bool isCardReadyToUse = IsCardInserted(GatesheadCardLocation.Right) && IsCardReadyToUse(GatesheadCardLocation.Right);

            if (SysInfo.Instance.SubSourceType == eSubSourceType.eSubSourceType_GH_Aurum)
            {
                // Both slots must be inserted and ready for Aurum, so one empty slot makes the
                // whole result false.
                bool isLeftCardReadyToUse = IsCardInserted(GatesheadCardLocation.Left) && IsCardReadyToUse(GatesheadCardLocation.Left);
                isCardReadyToUse = isCardReadyToUse && isLeftCardReadyToUse;
            }
            return isCardReadyToUse;
        }

        /// <summary>
        /// Gets the ready to use state for the given card location
        /// </summary>
        /// <param name="location">Given card location</param>
        /// <returns>Returns TRUE if the card is in ready to use state. Otherwise returns FALSE</returns>
        public bool IsGHCardReadyToUse(GatesheadCardLocation location)
        {
            // A card that reports ready to use but is not inserted is treated as not ready.
            bool isCardReadyToUse = IsCardInserted(location) && IsCardReadyToUse(location);

            return isCardReadyToUse;
        }

        /// <summary>
        /// Returns eject pressure value from the card properties
        /// </summary>
        /// <returns>Ejection pressure value in mbar and pa</returns>
        public (double mbarValue, double paValue) GetCardEjectPressureValue(GatesheadCardLocation cardLocation)
        {
            double? mbarValue = null;
            double? paValue = null;

            if (SysInfo.Instance.IsCalifornium())
            {
                // Californium uses fixed eject pressures and ignores the card properties and the
                // location passed in.
                mbarValue = 2;
                paValue = 29;
            }
            else if (SysInfo.Instance.IsAurum())
            {
                var cardProperties = QUASANIXClient.Instance.QUASANIXCommClient.GetDataStoreData<GHCardPropertiesEvtData>();
                // The Aurum value comes from the data store for the given slot; the indexer throws
                // KeyNotFoundException if no properties were stored for that location.
                mbarValue = cardProperties.Properties[cardLocation].MaxPressureToEjectInBar;
                double conversionFactor = 14.5038;
                // The second value is the first multiplied by the factor, so a stored 2 gives 2 ×
                // 14.5038 = 29.0076.
                paValue = mbarValue * conversionFactor;
            }

            // Reading .Value throws InvalidOperationException when the system is neither
            // Californium nor Aurum, because both values are then still null.
            return (mbarValue.Value, paValue.Value);
        }

        /// <summary>
        /// Returns the card active status based on passed location
        /// </summary>
        /// <param name="location">Card location</param>
        /// <returns>Returns TRUE if the card is active. Otherwise returns FALSE</returns>
        public bool IsGHCardActive(GatesheadCardLocation location)
        {
            bool isCardActive = QUASANIXClient.Instance.QUASANIXCommClient.GetDataStoreData<GHCardStatusEvtData>().Status[location].Active;
            return isCardActive;
        }

        /// <summary>
        /// Returns the card active status based on whether any card is active or not
        /// </summary>
        /// <returns>Returns TRUE if the any one of the card active. Otherwise returns FALSE</returns>
        public bool IsAnyGHCardActive()
        {
            GatesheadCardLocation location;
            // The location found is discarded here; only whether any slot is active matters.
            return GetActiveCard(out location);
        }

        /// <summary>
        /// Gets a GH card status data.
        /// </summary>
        /// <returns>GHCardStatusEvtData</returns>
        public GHCardStatusEvtData GetCardStatusData()
        {
            return QUASANIXClient.Instance.QUASANIXCommClient.GetDataStoreData<GHCardStatusEvtData>();
        }

        /// <summary>
        /// Checks whether the current movement status is optimized or not
        /// </summary>
        /// <param name="location">Location of the card</param>
        /// <returns>True if the card optimized else false</returns>
        public bool IsGHCardOptimized(GatesheadCardLocation location)
        {
            return QUASANIXClient.Instance.QUASANIXCommClient.GetDataStoreData<GHCardStatusEvtData>().Status[location].IsOptimized;
        }

        /// <summary>
        /// Checks whether the active card is optimized.
        /// </summary>
        /// <param name="location">The location of the active card</param>
        /// <returns>True if a card is active and optimized else false</returns>
        public bool IsGHActiveCardOptimized(out GatesheadCardLocation location)
        {
            bool isCardOptimized = false;

            // The out location is always assigned by GetActiveCard, even when no card is active;
            // in that case it is LeftCard and the result stays false.
            if (GetActiveCard(out location))
            {
                isCardOptimized = QUASANIXClient.Instance.QUASANIXCommClient.GetDataStoreData<GHCardStatusEvtData>().Status[location].IsOptimized;
            }

            return isCardOptimized;
        }

        /// <summary>
        /// Gets the current active card from the dictionary.
        /// </summary>
        /// <returns>True if a card is active else false.</returns>
        public bool GetActiveCard(out GatesheadCardLocation location)
        {
            GHCardStatusEvtData ghCardStatus = QUASANIXClient.Instance.QUASANIXCommClient.GetDataStoreData<GHCardStatusEvtData>();

            // When both slots report active, the right slot is the one returned; when neither is
            // active the out value is still set, to LeftCard, so callers must check the return
            // value before using it.
            location = ghCardStatus.Status[GatesheadCardLocation.Right].Active
                ? GatesheadCardLocation.Right
                : GatesheadCardLocation.Left;

            // The return value is computed separately from the chosen location, so it is true if
            // either slot is active, regardless of which slot was picked above.
            return ghCardStatus.Status[GatesheadCardLocation.Right].Active
                || ghCardStatus.Status[GatesheadCardLocation.Left].Active;
        }

        /// <summary>
        /// Gets a GH card properties.
        /// </summary>
        /// <returns>GHCardPropertyEvtData</returns>
        public GHCardPropertiesEvtData GetGHCardProperties()
        {
            GHCardPropertiesEvtData ghCardProperty = QUASANIXClient.Instance.QUASANIXCommClient.GetDataStoreData<GHCardPropertiesEvtData>();
            return ghCardProperty;
        }

        /// <summary>
        /// Get a GH card properties
        /// </summary>
        /// <param name="location">Location to get the data</param>
        /// <returns>GatesheadCardProperties</returns>
        public GatesheadCardProperties GetGHCardProperties(GatesheadCardLocation location)
        {
            GatesheadCardProperties ghCardProperty = QUASANIXClient.Instance.QUASANIXCommClient.GetDataStoreData<GHCardPropertiesEvtData>().Properties[location];
            return ghCardProperty;
        }

		#region Resource

		/// <summary>
		/// Gets the resource string for the given enum.
		/// </summary>
		/// <param name="value">The given enum.</param>
		/// <param name="valueFallback">The enum that used as fallback for getting resource string if the given enum is not supportted.</param>
		/// <returns>The resource string.</returns>
		public string GetGatesHeadEnumDescription(Enum value, Enum valueFallback = null)
		{
			// Returns an empty string, not the English text, whenever the active source is not
			// Gateshead, so callers may get an empty message.
			if (!SysInfo.Instance.IsActiveSourceGateshead())
			{
				return string.Empty;
			}

			string resKey = string.Empty;
			// A null description leaves the result empty rather than falling back to the enum
			// name.
			string resValueEn = EnumConverterUtil.GetEnumDescription(value, valueFallback);
			if (resValueEn != null)
			{
				// The English description is the fallback when no localized entry exists under
				// that key.
				string resValue = ResourceReader.GetString(ResourceFileNames.Gateshead, resValueEn, resValueEn);
                
                var subSourceType = SysInfo.Instance.IsAurum() ? EnumConverterUtil.GetEnumDescription(eSubSourceType.eSubSourceType_GH_Aurum) : EnumConverterUtil.GetEnumDescription(eSubSourceType.eSubSourceType_GH_Californium);
				// A sub-source specific key, the description followed by an underscore and the
				// sub-source name, takes priority; if it is absent the generic localized text from
				// the previous lookup is returned.
				resKey = ResourceReader.GetString(ResourceFileNames.Gateshead, resValueEn + "_" + subSourceType, resValue);
			}

			return resKey;
		}

		/// <summary>
		/// Gets the resource description of the given id.
		/// </summary>
		/// <param name="id">The given id.</param>
		/// <param name="resourceFileName">The res file name.</param>
		/// <returns>The resource description.</returns>
		public string GetGatesheadResourceDescription(string id, ResourceFileNames resourceFileName)
		{
			if (!SysInfo.Instance.IsActiveSourceGateshead())
			{
				return string.Empty;
			}

			string resKey = string.Empty;
			// A null or empty id returns an empty string without touching the resource file.
			if (!string.IsNullOrEmpty(id))
			{
				string resValue = ResourceReader.GetStringEn(resourceFileName, id, id);
				var subSourceType = SysInfo.Instance.IsAurum() ? EnumConverterUtil.GetEnumDescription(eSubSourceType.eSubSourceType_GH_Aurum) : EnumConverterUtil.GetEnumDescription(eSubSourceType.eSubSourceType_GH_Californium);
				// Same two-step lookup as for enums, but using the English resource reader, so the
				// result is never localized to the operator's language.
				resKey = ResourceReader.GetStringEn(resourceFileName, id + "_" + subSourceType, resValue);
			}

			return resKey;
		}

		/// <summary>
		/// Returns the message source for the current system for the dashboard notification errors from swArm
		/// </summary>
		/// <returns></returns>
		public ErrorConsoleMsgSource GetDataSourceForGatesheadSubSource()
        {
            // Californium notifications are reported under their own source; every other
            // sub-source is reported as GH.
            if (SysInfo.Instance.IsCalifornium())
            {
                return ErrorConsoleMsgSource.OptiS;
            }

            return ErrorConsoleMsgSource.GH;
        }

        #endregion Resource
    }

    /// <summary>
    /// Holds data for SetLightWallCameraLED command. 
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHSetCameraLEDCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Camera LED type (IR/White)
        /// </summary>
        [DataMember]
        public GatesheadCameraLed Led;

        /// <summary>
        /// On/off status 
        /// </summary>
        [DataMember]
        public bool On { get; set; }

        /// <summary>
        /// Indicates to turn on exclusively the specified illuminating source
        /// </summary>
        [DataMember]
        public bool ExclusiveOn { get; set; }
    }

    /// <summary>
    /// The GHSetLightWallCameraLEDCompletedEvtData contains data from the Gateshead rig 
    /// when SetLightWallCameraLED command is completed.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHSetCameraLEDCompletedEvtData : GHActionCompletedEvtData
    {
    }

    /// <summary>
    /// Holds data for the GHQuickOptimizeCmdData.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHQuickOptimizeCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Gets or sets the card location.
        /// </summary>
        [DataMember]
        public GatesheadCardLocation Location { get; set; }
    }

    [Serializable]
    [DataContract]
    public class GHQuickOptimizeCompletedEvtData : GHActionCompletedEvtData
    {
        /// <summary>
        /// Gets and sets the card location.
        /// </summary>
        [DataMember]
        public GatesheadCardLocation Location { get; set; }
    }

    /// <summary>
    /// Holds data for the GHRestoreOptimizedPositiondCardCmdData
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHRestoreOptimizedPositionCardCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Card location
        /// </summary>
        [DataMember]
        public GatesheadCardLocation Location { get; set; }
    }

    /// <summary>
    /// The action completed event data for GHRestoreOptimizedPositionCardCmdData command
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHRestoreOptimizedPositionCardCompletedEvtData : GHActionCompletedEvtData
    {
    }

    /// <summary>
    /// Holds data for the GHCardInserted event. 
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHCardInsertedEvtData : QUASANIXEventData
    {
        [DataMember]
        public GatesheadCardLocation Location { get; set; }

        /// <summary>
        /// Gateshead card status
        /// </summary>
        [DataMember]
        public GatesheadCardStatus Status { get; set; }

        /// <summary>
        /// Gets or sets Gateshead card properties
        /// </summary>
        [DataMember]
        public GatesheadCardProperties CardProperties { get; set; }

        /// <summary>
        /// Gets or sets the Gateshead card usage info
        /// </summary>
        [DataMember]
        public GatesheadCardUsageInfo CardUsageInfo { get; set; }

        /// <summary>
        /// Gets/sets Gateshead system error codes
        /// </summary>
        [DataMember]
        public GatesheadSystemErrorCodes ErrorID { get; set; } = GatesheadSystemErrorCodes.NO_ERROR;

        /// <summary>
        /// Constructor.
        /// </summary>
        public GHCardInsertedEvtData()
        {
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="location">
        /// Gateshead card location
        /// </param>
        /// <param name="status">
        /// Gateshead card status
        /// </param>
        /// <param name="properties">
        /// Gateshed card properties
        /// </param>
        /// <param name="usageInfo">
        /// Gateshead card usage info
        /// </param>
        /// <param name="errorID">
        /// Gateshead system error code
        /// </param>
        public GHCardInsertedEvtData(GatesheadCardLocation location, GatesheadCardStatus status, GatesheadCardProperties properties, GatesheadCardUsageInfo usageInfo, GatesheadSystemErrorCodes errorID)
        {
            // All values are taken as given; null properties, status or usage info are stored
            // without checks.
            this.Location = location;
            this.Status = status;
            this.CardProperties = properties;
            this.CardUsageInfo = usageInfo;
            this.ErrorID = errorID;
        }
    }

    /// <summary>
    /// Holds data for the GHCardPropertiesEvtData event, once the card intersted into the device
    /// we are ready to get the card properties.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHCardPropertiesEvtData : DataStoreEventData
    {
        /// <summary>
        /// Gets or sets Gateshead card properties
        /// </summary>
        [DataMember]
        public Dictionary<GatesheadCardLocation, GatesheadCardProperties> Properties { get; set; } = new Dictionary<GatesheadCardLocation, GatesheadCardProperties>();

        /// <summary>
        /// Compares this GHCardPropertiesEvtData against the give data. 
        /// </summary>
        /// <param name="data">
        /// Target card properties event data
        /// </param>
        /// <returns>
        /// Returns true if the specified object is equal to the current 
        /// object; otherwise false
        /// </returns>
        public override bool IsDataEqual(EventData data)
        {
            if (data is GHCardPropertiesEvtData tcm)
            {
                // Equal only when both dictionaries hold the same set of locations and each pair
                // of properties compares equal; a location present on only one side makes them
                // unequal.
                return Properties.Keys.Count == tcm.Properties.Keys.Count
                    && Properties.Keys.All(k => tcm.Properties.ContainsKey(k) && tcm.Properties[k].IsEqual(Properties[k]));
            }

            // Data of another type is handed to the base comparison.
            return base.IsDataEqual(data);
        }
    }

    /// <summary>
    /// Holds data for the GHCardStatusEvtData event, data is provided after the card is inserted.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHCardStatusEvtData : DataStoreEventData
    {
        /// <summary>
        /// Gets/sets Gateshead card status
        /// </summary>
        [DataMember]
        public Dictionary<GatesheadCardLocation, GatesheadCardStatus> Status { get; set; } = new Dictionary<GatesheadCardLocation, GatesheadCardStatus>();

        /// <summary>
        /// Compares this GHCardStatusEvtData against the give data. 
        /// </summary>
        /// <param name="data">
        /// Target card status event data
        /// </param>
        /// <returns>
        /// Returns true if the specified object is equal to the current 
        /// object; otherwise false
        /// </returns>
        public override bool IsDataEqual(EventData data)
        {
            if (data is GHCardStatusEvtData tcm)
            {
                // Equal only when both hold the same set of locations and each status compares
                // equal, so adding or removing a slot counts as a change.
                return Status.Keys.Count == tcm.Status.Keys.Count
                    && Status.Keys.All(k => tcm.Status.ContainsKey(k) && tcm.Status[k].IsEqual(Status[k]));
            }

            return base.IsDataEqual(data);
        }
    }

    /// <summary>
    /// Holds data for the GHCardUsageInfoEvtData event, this event will prived the cards usage information 
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHCardUsageInfoEvtData : DataStoreEventData
    {
        /// <summary>
        /// Gets or sets the Gateshead card usage info
        /// </summary>
        [DataMember]
        public Dictionary<GatesheadCardLocation, GatesheadCardUsageInfo> UsageInfo { get; set; } = new Dictionary<GatesheadCardLocation, GatesheadCardUsageInfo>();


        /// <summary>
        /// Compares this GHCardUsageInfoEvtData against the give data. 
        /// </summary>
        /// <param name="data">
        /// Target card usage info event data
        /// </param>
        /// <returns>
        /// Returns true if the specified object is equal to the current 
        /// object; otherwise false
        /// </returns>
        public override bool IsDataEqual(EventData data)
        {
            if (data is GHCardUsageInfoEvtData tcm)
            {
                // Same rule as the other card dictionaries: same locations, and equal usage info
                // for each one.
                return UsageInfo.Keys.Count == tcm.UsageInfo.Keys.Count
                    && UsageInfo.Keys.All(k => tcm.UsageInfo.ContainsKey(k) && tcm.UsageInfo[k].IsEqual(UsageInfo[k]));
            }

            return base.IsDataEqual(data);
        }
    }

    /// <summary>
    /// Cancels the action of ejecting the Gateshead card 
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHEjectCardCancelCmdData : QUASANIXCommandData
    {
        [DataMember]
        public GatesheadCardLocation Location { get; set; }
    }

    /// <summary>
    /// Holds data for the GHEjectCardCancelledEvtData when the eject card has been cancelled
    /// successfully 
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHEjectCardCancelledEvtData : EventData
    {
        [DataMember]
        public GatesheadCardLocation Location { get; set; }
    }

    /// <summary>
    /// Holds data for the GHEjectCardCmdData.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHEjectCardCmdData : QUASANIXCommandData
    {
        [DataMember]
        public GatesheadCardLocation Location { get; set; }
    }

    /// <summary>
    /// Holds info for the GHEjectCardCompleted.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHEjectCardCompletedEvtData : GHActionCompletedEvtData
    {
        [DataMember]
        public GatesheadCardLocation Location { get; set; }
    }

    [Serializable]
    [DataContract]
    public class GHHVStatusEvtData : DataStoreEventData
    {
        [DataMember]
        public GatesheadHVStatus Status;

        public override bool IsDataEqual(EventData data)
        {
            if (data is GHHVStatusEvtData sed)
            {
                // Equality depends only on the high-voltage status value.
                return Status.IsEqual(sed.Status);
            }

            return base.IsDataEqual(data);
        }
    }

    /// <summary>
    /// Holds data for the GHInactivateCardCmdData.
    /// This command will performe the inactivatation of the cards again based on the user request.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHInactivateCardCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Gets or sets the card location.
        /// </summary>
        [DataMember]
        public GatesheadCardLocation Location { get; set; }
    }

    /// <summary>
    /// Holds data for the GHInactivateCardCompletedEvtData. 
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHInactivateCardCompletedEvtData : GHActionCompletedEvtData
    {
    }

    [Serializable]
    [DataContract]
    public class GHInstStatusEvtData : InstStatusEventData
    {
        /// <summary>
        /// The parameterless constructor starts with an empty status list instead of null.
        /// </summary>
        public GHInstStatusEvtData() : this(new List<StatusValue>()) { }

        public GHInstStatusEvtData(List<StatusValue> statusValues) : base(statusValues) { }

        /// <summary>
        /// The data store is updated on every event of this type, whatever the content.
        /// </summary>
        public override bool AlwaysUpdateDataStore
        {
            get { return true; }
        }

        public override bool IsDataEqual(EventData data)
        {
            // Always unequal, so every instrument status event is treated as a change, even when
            // it is identical to the last one.
            return false;
        }
    }

    [Serializable]
    [DataContract]
    public class GHLCReadyToEjectCardEvtData : EventData
    {
        [DataMember]
        public GatesheadCardLocation Location { get; set; }

        [DataMember]
        public bool IsOkToEjectCard { get; set; }

        [DataMember]
        public string ErrorID { get; set; }

        [DataMember]
        public string Error { get; set; }
    }

    [Serializable]
    [DataContract]
    public class GHLCRelaySignalsEvtData : DataStoreEventData
    {
        [DataMember]
        public GatesheadLCRelaySignals Signals;

        public override bool IsDataEqual(EventData data)
        {
            if (data is GHLCRelaySignalsEvtData sed)
            {
                // Equality depends only on the relay signal set.
                return Signals.IsEqual(sed.Signals);
            }

            return base.IsDataEqual(data);
        }
    }

    //This event data to know whether LifeChromCommunicationThread is started or not.
    [Serializable]
    [DataContract]
    public class GHLCStateEvtData : DataStoreEventData
    {
        /// <summary>
        /// Starts as not connected until an event reports otherwise.
        /// </summary>
        [DataMember]
        public bool IsGHLCConnected { get; set; } = false;

        public override bool IsDataEqual(EventData data)
        {
            if (data is GHLCStateEvtData sed)
            {
                // Equality depends only on the connection flag.
                return IsGHLCConnected == sed.IsGHLCConnected;
            }

            return base.IsDataEqual(data);
        }
    }

    /// <summary>
    /// Holds data for the GHManualOptimizeXYZCardCmdData.
    /// This command will performe the optimization of the cards and move
    /// the cards to the optimized position based on the axsis manually.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHManualOptimizeXYZCardCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Gets or sets the card location.
        /// </summary>
        [DataMember]
        public GatesheadCardLocation Location { get; set; }

        /// <summary>
        /// Gets or sets the axis that the card needs to optimized and move.
        /// </summary>
        [DataMember]
        public GatesheadOptimizationMoveAxis Axis { get; set; }

        /// <summary>
        /// Gets or sets the direction of the movement for the cards.
        /// </summary>
        [DataMember]
        public GatesheadTravelDirection Direction { get; set; }

        /// <summary>
        /// Gets or sets the distance of the movement for the cards.
        /// </summary>
        [DataMember]
        public float Distance { get; set; }
    }

    /// <summary>
    /// Holds data for the GHOptimizeXYZCardCmdData.
    /// This command will performe the optimization of the cards and move
    /// the cards to the optimized position.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHOptimizeXYZCardCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Gets or sets the card location.
        /// </summary>
        [DataMember]
        public GatesheadCardLocation Location { get; set; }
    }

    /// <summary>
    /// Holds data for the GHOptimizeXYZCardCompletedEvtData. 
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHOptimizeXYZCardCompletedEvtData : GHActionCompletedEvtData
    {
    }


    /// <summary>
    /// Gateshead localised resource helper class
    /// </summary>
    public sealed class GHResourceHelper
    {
        /// <summary>
        /// Backing field of GHResourceHelper
        /// </summary>
        private static readonly Lazy<GHResourceHelper> instance = new Lazy<GHResourceHelper>(() => new GHResourceHelper());


        /// <summary>
        /// Private so that Instance is the only way to get this object.
        /// </summary>
        private GHResourceHelper()
        {
        }

        /// <summary>
        /// Gets GHResourceHelper instance.
        /// </summary>
        public static GHResourceHelper Instance
        {
            get { return instance.Value; }
        }

        public string GetCartridgeRemovalMessage(GatesheadCardLocation cardLocation)
        {
            // Only Aurum names the slot in the message, with a trailing space so the words that
            // follow stay separated; on other systems the slot part is empty.
            string cardLocationResource = SysInfo.Instance.IsAurum() ? $"{cardLocation} " : string.Empty;

            // The English text is the fallback used when the resource key is missing; the slot
            // text is also passed to the reader.
            return ResourceReader.GetString("GHCartridgeRemoval",
                "For " + cardLocationResource + "Cartridge Removal:\n", cardLocationResource);
        }

        public string GetGHCartridgeSideMessage(GatesheadCardLocation cardLocation)
        {
            string cardLocationResource = SysInfo.Instance.IsAurum() ? $"{cardLocation} " : string.Empty;

            // Same Aurum-only slot prefix as the other messages, followed by a line break.
            return ResourceReader.GetString("GHCartridgeSide", cardLocationResource + "Cartridge:\n", cardLocationResource);
        }

        public string GetGHEjectingCardMessage(GatesheadCardLocation cardLocation)
        {
            string cardLocationResource = SysInfo.Instance.IsAurum() ? $"{cardLocation} " : string.Empty;

            // The message ends with a line break so following text starts on a new line.
            return ResourceReader.GetString("GHEjectingCard",
                "Ejecting " + cardLocationResource + "Cartridge...\n", cardLocationResource);
        }

        public string GetGHLiftHandleAndRemoveCardMessage(GatesheadCardLocation cardLocation)
        {
            string cardLocationResource = SysInfo.Instance.IsAurum() ? $"{cardLocation} " : string.Empty;

            // The slot name is lower-cased here because it appears in the middle of the sentence,
            // for example "right " rather than "Right ".
            return ResourceReader.GetString("GHLiftHandleAndRemoveCard",
                $"Please raise the {cardLocationResource.ToLower()}cartridge handle and \n remove the cartridge", cardLocationResource);
        }

        public string GetCartridgeCancelEjectionTooltip(GatesheadCardLocation cardLocation)
        {
            string cardLocationResource = SysInfo.Instance.IsAurum() ? $"{cardLocation} " : string.Empty;

            // Tooltip text carries the slot name only on Aurum.
            return ResourceReader.GetString("GHCardCancelEjectionTooltip",
                "Cancel " + cardLocationResource + "card ejection", cardLocationResource);
        }

        public string GetProcessCardEjectionToolTip(GatesheadCardLocation cardLocation)
        {
            string cardLocationResource = SysInfo.Instance.IsAurum() ? $"{cardLocation} " : string.Empty;

            // Tooltip text carries the slot name only on Aurum.
            return ResourceReader.GetString("GHProcessCardEjectionToolTip",
                "Process " + cardLocationResource + "card ejection", cardLocationResource);
        }
    }

    /// <summary>
    /// Holds data for the GHSetTemperatureCmdData.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHSetTemperatureCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Target temperature for the card located on the right of the Gateshead.
        /// </summary>
        [DataMember]
        public double CardRightTemp { get; set; }

        /// <summary>
        /// Target temperature for the card located on the left of the Gateshead.
        /// </summary>
        [DataMember]
        public double CardLeftTemp { get; set; }
    }

    /// <summary>
    /// This event provide details about the source hardware.
    /// This will provide the status whether the source is ready to use or not.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHSourceStatusEvtData : DataStoreEventData
    {
        /// <summary>
        /// The source status.
        /// </summary>
        [DataMember]
        public GatesheadSourceStatus Status;

        /// <summary>
        /// Codes of Those who indicate major or minor errors in the Gateshead
        /// </summary>
        [DataMember]
        public List<GatesheadSystemErrorCodes> ErrorCodes { get; set; }

        /// <summary>
        /// Compares this GHSourceStatusEvtData against the give data. 
        /// </summary>
        /// <param name="data">
        /// Target source status event data
        /// </param>
        /// <returns>
        /// Returns true if the specified object is equal to the current 
        /// object; otherwise false
        /// </returns>
        public override bool IsDataEqual(EventData data)
        {
            if (data is GHSourceStatusEvtData sed)
            {
                // Only the source status is compared; a change in ErrorCodes alone does not make
                // the data differ.
                return Status.IsEqual(sed.Status);
            }

            return base.IsDataEqual(data);
        }
    }

    /// <summary>
    /// This is inherited from TFCommDeviceStatusEvtData Event.
    /// This is used to create the base Gateshead device status event and
    /// in future can store the specific Gateshead only requirements for device connectiong status. 
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHDeviceStatusEvtData : TFCommDeviceStatusEvtData
    {
        public override bool IsDataEqual(EventData data)
        {
            // No Gateshead specific fields are compared; the base device status comparison is used
            // as is.
            return base.IsDataEqual(data);
        }
    }


}
