using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Gateshead
{
    /// <summary>
    /// This class defines the properties for the Gateshead cards
    /// </summary>
    [Serializable]
    [DataContract]
    public class GatesheadCardProperties
    {
        #region Properties

        /// <summary>
        /// Gets or sets the card Location
        /// </summary>
        [DataMember]
        public GatesheadCardLocation Location { get; set; }

        /// <summary>
        /// Gets or sets the card type
        /// </summary>
        [DataMember]
        public GatesheadCardType CardType { get; set; }

        /// <summary>
        /// Gets or sets the card model
        /// </summary>
        [DataMember]
        public string Model { get; set; }

        /// <summary>
        /// Gets or sets the card serial number
        /// </summary>
        [DataMember]
        public string SerialNo { get; set; }

        /// <summary>
        /// Gets or sets the card's display name
        /// </summary>
        [DataMember]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the card's length in cm
        /// </summary>
        [DataMember]
        public float ColumnLengthInCM { get; set; }

        /// <summary>
        /// Gets or sets the card's inner diameter in microns
        /// </summary>
        [DataMember]
        public float ColumnInternalDiameterInMicroM { get; set; }

        /// <summary>
        /// Gets or sets the card's display name short format
        /// </summary>
        [DataMember]
        public string ShortDisplayName { get; set; }

        /// <summary>
        /// Gets or sets the card's max allowed pressure
        /// </summary>
        [DataMember]
        public float MaxPressureAllowedInBar { get; set; }

        /// <summary>
        /// Gets or sets the card's pressure required to eject
        /// </summary>
        [DataMember]
        public float MaxPressureToEjectInBar { get; set; }

        /// <summary>
        /// Gets or sets the card's rate at which the pressure increases
        /// </summary>
        [DataMember]
        public float RateOfPressureIncreaseInBarPerMin { get; set; }

        /// <summary>
        /// Gets or sets the card's rate at which the pressure decreases
        /// </summary>
        [DataMember]
        public float RateOfPressureDecreaseInBarPerMin { get; set; }

        /// <summary>
        /// Gets or sets the card's max allowed temperature
        /// </summary>
        [DataMember]
        public float MaxTemperatureAllowedInC { get; set; }

        /// <summary>
        /// Gets or sets the card's max allowed voltage - positive side
        /// </summary>
        [DataMember]
        public float MaxVoltageAllowedPositive { get; set; }

        /// <summary>
        /// Gets or sets the card's max allowed voltage - negative side
        /// </summary>
        [DataMember]
        public float MaxVoltageAllowedNegative { get; set; }

        /// <summary>
        /// Gets or sets the card's required flow rate to support optimization
        /// </summary>
        [DataMember]
        public float FlowRateForOptimizationInMicroLPM { get; set; }

        /// <summary>
        /// Gets or sets the card's required percent B to support optimization
        /// </summary>
        [DataMember]
        public float PercentBForOptimization { get; set; }

        /// <summary>
        /// Gets or sets the card's required temperate to support optimization
        /// </summary>
        [DataMember]
        public float TemperatureForOptimizationInC { get; set; }

        /// <summary>
        /// Gets or sets the emitter type:  Nanospray, Static or None for
        /// an empty slot
        /// </summary>
        [DataMember]
        public GatesheadEmitterType EmitterType { get; set; }

        #endregion // End of Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GatesheadCardProperties" /> class .
        /// </summary>
        public GatesheadCardProperties()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GatesheadCardProperties" /> class .
        /// </summary>
        /// <param name="location">card location</param>
        /// <param name="cardType">column type</param>
        /// <param name="model"> model of card</param>
        /// <param name="serialNo">card serial number</param>
        /// <param name="displayName">card display name</param>
        /// <param name="shortDisplayName">option short display name</param>
        /// <param name="columnLengthInCM">card length in cm</param>
        /// <param name="columnInternalDiameterInMicroM">card inner diameter in microns</param>
        /// <param name="maxPressure">max pressure allowed</param>
        /// <param name="maxPressureToEject">max pressure to eject</param>
        /// <param name="ratePressureIncrease">rate of pressure increase</param>
        /// <param name="ratePressureDecrease">rate of pressure decrease</param>
        /// <param name="maxTemperature">max temperature</param>
        /// <param name="maxVoltagePositive">max voltage on positive side</param>
        /// <param name="maxVoltageNegative">max voltage on negative side</param>
        /// <param name="flowRateForOptimization">flow rate required to support optimization</param>
        /// <param name="percentBForOptimization">percent B required to to support optimization</param>
        /// <param name="temperatureForOptimizationInC">temperature required to support optimization</param>
        /// <param name="emitterType">emitter type</param>
        public GatesheadCardProperties(GatesheadCardLocation location, GatesheadCardType cardType, string model, string serialNo,
                                        string displayName, string shortDisplayName, float columnLengthInCM, float columnInternalDiameterInMicroM,
                                        float maxPressure, float maxPressureToEject, float ratePressureIncrease, float ratePressureDecrease,
                                        float maxTemperature, float maxVoltagePositive, float maxVoltageNegative, float flowRateForOptimization,
                                        float percentBForOptimization, float temperatureForOptimizationInC, GatesheadEmitterType emitterType)
        {
            // Every argument is stored as given; nothing is range-checked or swapped, so callers
            // must pass values already in the units the property names state (cm, microns, bar,
            // bar per minute, degrees C, microlitres per minute).
            Location = location;
            CardType = cardType;
            Model = model;
            SerialNo = serialNo;
            DisplayName = displayName;
            ShortDisplayName = shortDisplayName;

            // Column geometry is kept separate from the pressure limits because IsEqual and Clone
            // treat each field on its own; a change to either group alone still counts as a
            // change.
            ColumnLengthInCM = columnLengthInCM;
            ColumnInternalDiameterInMicroM = columnInternalDiameterInMicroM;

            // The allowed maximum and the eject pressure are independent values; no rule here
            // keeps one above or below the other.
            MaxPressureAllowedInBar = maxPressure;
            MaxPressureToEjectInBar = maxPressureToEject;
            RateOfPressureIncreaseInBarPerMin = ratePressureIncrease;
            RateOfPressureDecreaseInBarPerMin = ratePressureDecrease;

            MaxTemperatureAllowedInC = maxTemperature;
            MaxVoltageAllowedPositive = maxVoltagePositive;
            MaxVoltageAllowedNegative = maxVoltageNegative;

            FlowRateForOptimizationInMicroLPM = flowRateForOptimization;
            PercentBForOptimization = percentBForOptimization;
            TemperatureForOptimizationInC = temperatureForOptimizationInC;

            // EmitterType None marks an empty slot, so a card record can exist for a location with
            // no card in it.
            EmitterType = emitterType;
        }

        /// <summary>
        /// Function to compare the card to another card (used to look for changes)
        /// </summary>
        /// <param name="card">card to compare</param>
        /// <returns>true if the objects are equal</returns>
        public bool IsEqual(GatesheadCardProperties card)
        {
            // Fields are compared with plain ==, so the float values must match exactly; a reading
            // that differs only in the last bit counts as a change. A NaN in any float field makes
            // the result false even when compared with itself, and a null card argument throws
            // NullReferenceException.
            return (Location == card.Location &&
                    CardType == card.CardType &&
                    Model == card.Model &&
                    SerialNo == card.SerialNo &&
                    DisplayName == card.DisplayName &&
                    ShortDisplayName == card.ShortDisplayName &&
                    ColumnLengthInCM == card.ColumnLengthInCM &&
                    ColumnInternalDiameterInMicroM == card.ColumnInternalDiameterInMicroM &&
                    MaxPressureAllowedInBar == card.MaxPressureAllowedInBar &&
                    MaxPressureToEjectInBar == card.MaxPressureToEjectInBar &&
                    RateOfPressureIncreaseInBarPerMin == card.RateOfPressureIncreaseInBarPerMin &&
                    RateOfPressureDecreaseInBarPerMin == card.RateOfPressureDecreaseInBarPerMin &&
                    MaxTemperatureAllowedInC == card.MaxTemperatureAllowedInC &&
                    MaxVoltageAllowedPositive == card.MaxVoltageAllowedPositive &&
                    MaxVoltageAllowedNegative == card.MaxVoltageAllowedNegative &&
                    FlowRateForOptimizationInMicroLPM == card.FlowRateForOptimizationInMicroLPM &&
                    PercentBForOptimization == card.PercentBForOptimization &&
                    TemperatureForOptimizationInC == card.TemperatureForOptimizationInC &&
                    EmitterType == card.EmitterType);
        }

        /// <summary>
        /// Method to provide a clone of this object
        /// </summary>
        /// <returns>clone</returns>
        public GatesheadCardProperties Clone()
        {
            // Clone copies every property through the object initializer. Strings are immutable
            // and the rest are value types, so the copy shares no mutable state with the original.
            // A property added to the class must also be added here and in IsEqual, or changes to
            // it go unseen.
            return new GatesheadCardProperties
            {
                Location = Location,
                CardType = CardType,
                Model = Model,
                SerialNo = SerialNo,
                DisplayName = DisplayName,
                ShortDisplayName = ShortDisplayName,
                ColumnLengthInCM = ColumnLengthInCM,
                ColumnInternalDiameterInMicroM = ColumnInternalDiameterInMicroM,
                MaxPressureAllowedInBar = MaxPressureAllowedInBar,
                MaxPressureToEjectInBar = MaxPressureToEjectInBar,
                MaxTemperatureAllowedInC = MaxTemperatureAllowedInC,
                RateOfPressureIncreaseInBarPerMin = RateOfPressureIncreaseInBarPerMin,
                RateOfPressureDecreaseInBarPerMin = RateOfPressureDecreaseInBarPerMin,
                MaxVoltageAllowedPositive = MaxVoltageAllowedPositive,
                MaxVoltageAllowedNegative = MaxVoltageAllowedNegative,
                FlowRateForOptimizationInMicroLPM = FlowRateForOptimizationInMicroLPM,
                PercentBForOptimization = PercentBForOptimization,
                TemperatureForOptimizationInC = TemperatureForOptimizationInC,
                EmitterType = EmitterType
            };
        }

        #endregion // End of Constructors
    }
}
