using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Gateshead
{
    /// <summary>
    /// This class represents the dynamic properties of the Gateshead cards
    /// </summary>
    [Serializable]
    [DataContract]
    public class GatesheadCardStatus
    {
        #region Properties

        /// <summary>
        /// Gets or sets the card Location
        /// </summary>
        [DataMember]
        public GatesheadCardLocation Location { get; set; }

        /// <summary>
        /// Gets or sets a flag that indicates that the card is
        /// physically present in the system.  When a SyncCheckEvent
        /// is sent, a filter looks at this value to determine
        /// whether the event should be sent to the card.
        /// Another fliter looks at this value to determine if the card
        /// serial number should be included in the list of cards
        /// which can be connected.
        /// </summary>
        [DataMember]
        public bool Active { get; set; } = false;

        /// <summary>
        /// Gets or sets the Power Supply status
        /// </summary>
        [DataMember]
        public GatesheadHVPowerSupply PowerSupply { get; set; } = GatesheadHVPowerSupply.NotSupplied;

        /// <summary>
        /// Gets or sets the flag that indicates that the HV is enabled
        /// </summary>
        [DataMember]
        public bool IsPowerSupplyEnabled { get; set; } = false;

        /// <summary>
        /// Gets or sets the current temperature
        /// </summary>
        [DataMember]
        public float Temperature { get; set; } = 0f;

        /// <summary>
        /// Gets or sets the temperature being requested
        /// </summary>
        [DataMember]
        public float SetTemperature { get; set; } = 0f;

        /// <summary>
        /// Gets or sets the current state of the PID
        /// </summary>
        [DataMember]
        public GatesheadPIDStatus PIDState { get; set; } = GatesheadPIDStatus.Off;

        /// <summary>
        /// Gets or sets the flag that indicates that the card is
        /// placed in the slot correctly
        /// </summary>
        [DataMember]
        public bool IsInserted { get; set; } = false;

        /// <summary>
        /// Gets or sets the flag that indicates that the handle
        /// on the card is down
        /// </summary>
        [DataMember]
        public bool IsHandleDown { get; set; } = false;

        /// <summary>
        /// Gets or sets the flag that indicates that the card is locked
        /// </summary>
        [DataMember]
        public bool IsLocked { get; set; } = false;

        /// <summary>
        /// Gets or sets the flag that indicates that the card has been optimized
        /// </summary>
        [DataMember]
        public bool IsOptimized { get; set; } = false;

        /// <summary>
        /// Gets or sets the flag that indicates that the card is ready to use
        /// </summary>
        [DataMember]
        public bool IsReadyToUse { get; set; } = false;

        /// <summary>
        /// Gets or sets the flag that indicates an error
        /// </summary>
        [DataMember]
        public GatesheadSystemErrorCodes ErrorID { get; set; } = GatesheadSystemErrorCodes.Unknown;
        #endregion // End of Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GatesheadCardStatus" /> class .
        /// </summary>
        public GatesheadCardStatus()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GatesheadCardStatus" /> class .
        /// </summary>
        /// <param name="location">card location</param>
        /// <param name="active">true if the card is physically present</param>
        /// <param name="powerSupply">the status of the power supply</param>
        /// <param name="isPowerSupplyEnabled">the state of the HV</param>
        /// <param name="temperature">current temperature</param>
        /// <param name="setTemperature"> temperature being requested</param>
        /// <param name="pidState">indicates if the device knows the state of the PID</param>
        /// <param name="isInserted">true if the card is inserted correctly</param>
        /// <param name="isHandleDown">true if the handle is down</param>
        /// <param name="isLocked">true if the card is locked in</param>
        /// <param name="isOptimized">true if the card has been optimized</param>
        /// <param name="isReadyToUse">true if the card is ready to use</param>
        /// <param name="errorID">Any errors for the card</param>
        public GatesheadCardStatus(GatesheadCardLocation location, bool active,
                                        GatesheadHVPowerSupply powerSupply, bool isPowerSupplyEnabled, float temperature, float setTemperature,
                                        GatesheadPIDStatus pidState, bool isInserted, bool isHandleDown, bool isLocked, bool isOptimized,
                                        bool isReadyToUse, GatesheadSystemErrorCodes errorID)
        {
            // Stores every argument as given; the property initializers only apply when the
            // parameterless constructor is used.
            Location = location;
            Active = active;
            PowerSupply = powerSupply;
            IsPowerSupplyEnabled = isPowerSupplyEnabled;
            // Temperature and SetTemperature carry no unit in their names; both are compared
            // exactly by IsEqual, so a live temperature that keeps changing makes every new status
            // look different from the last.
            Temperature = temperature;
            SetTemperature = setTemperature;
            PIDState = pidState;
            IsInserted = isInserted;
            IsHandleDown = isHandleDown;
            IsLocked = isLocked;
            IsOptimized = isOptimized;
            IsReadyToUse = isReadyToUse;
            // ErrorID defaults to Unknown rather than a no-error value, so a status built with the
            // parameterless constructor reports Unknown until it is set.
            ErrorID = errorID;
        }

        /// <summary>
        /// Function to compare the card to another card (used to look for changes)
        /// </summary>
        /// <param name="card">card to compare</param>
        /// <returns>true if the objects are equal</returns>
        public bool IsEqual(GatesheadCardStatus card)
        {
            // Exact comparison of every field, floats included; NaN never matches itself, and a
            // null card argument throws NullReferenceException.
            return (Location == card.Location &&
                    Active == card.Active &&
                    PowerSupply == card.PowerSupply &&
                    IsPowerSupplyEnabled == card.IsPowerSupplyEnabled &&
                    Temperature == card.Temperature &&
                    SetTemperature == card.SetTemperature &&
                    PIDState == card.PIDState &&
                    IsInserted == card.IsInserted &&
                    IsHandleDown == card.IsHandleDown &&
                    IsLocked == card.IsLocked &&
                    IsOptimized == card.IsOptimized &&
                    IsReadyToUse == card.IsReadyToUse &&
                    ErrorID == card.ErrorID);
        }

        /// <summary>
        /// Method to provide a clone of this object
        /// </summary>
        /// <returns>clone</returns>
        public GatesheadCardStatus Clone()
        {
            // Every field here is a value type, so this copy is fully independent of the original.
            // Any new property must also be added here and in IsEqual.
            return new GatesheadCardStatus
            {
                Location = Location,
                Active = Active,
                PowerSupply = PowerSupply,
                IsPowerSupplyEnabled = IsPowerSupplyEnabled,
                Temperature = Temperature,
                SetTemperature = SetTemperature,
                PIDState = PIDState,
                IsInserted = IsInserted,
                IsHandleDown = IsHandleDown,
                IsLocked = IsLocked,
                IsOptimized = IsOptimized,
                IsReadyToUse = IsReadyToUse,
                ErrorID = ErrorID
            };
        }

        #endregion // End of Constructors
    }
}
