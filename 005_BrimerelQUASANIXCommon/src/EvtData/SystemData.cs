/*
 * Status snapshots for a turbo pump, syringe pump, divert valve, calibrant pump and dry pump. Raw
 * values are kept as public serialized fields, and each class adds an unserialized property that
 * casts the Int32 Status to its enum. The cast does no range check, so a status code with no
 * matching enum member comes through as that bare number. Because the enum properties carry no
 * DataMember, only the integer travels and the enum view is recomputed on read.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.SystemData;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable]
    [DataContract]
    public class TurboPumpStatus
    {
        [DataMember]
        public Int32 Type;
        [DataMember]
        public Int32 Status;
        [DataMember]
        public Single LifeTime;
        [DataMember]
        public Single Speed;
        [DataMember]
        public Single ConverterTemperature;
        [DataMember]
        public Single MotorTemperature;
        [DataMember]
        public Single BearingTemperature;
        [DataMember]
        public Single Power;

        /// <summary>
        /// Recomputed from Status on every read. This property shares its name with its enum type.
        /// </summary>
        public eTurboPumpStatus eTurboPumpStatus
        {
            get { return (eTurboPumpStatus)Status; }
        }        
    }
    [Serializable]
    [DataContract]
    public class SyringPumpStatus
    {
        [DataMember]
        public Int32 Status;
        [DataMember]
        public Single FlowRate;
        [DataMember]
        public Single Diameter;
        [DataMember]
        public Single Volume;

        /// <summary>
        /// Casts the stored Status to eSyringePumpStatus each time it is read.
        /// </summary>
        public eSyringePumpStatus SyringePumpStatus
        {
            get { return (eSyringePumpStatus)Status; }
        }
    }
    [Serializable]
    [DataContract]
    public class DivertValveStatus
    {
        [DataMember]
        public Int32 Type;
        [DataMember]
        public Int32 Status;
        [DataMember]
        public Int32 Position;

        /// <summary>
        /// Casts the stored Status to eDivertValveStatus each time it is read. Type and Position
        /// stay raw integers.
        /// </summary>
        public eDivertValveStatus eDivertValveStatus
        {
            get { return (eDivertValveStatus)Status; }
        }
    }
    [Serializable]
    [DataContract]
    public class CalibrantPumpStatus
    {
        [DataMember]
        public Int32 Status;

        /// <summary>
        /// Interprets Status as a connection state through eCalibrantPumpStatus.
        /// </summary>
        public eCalibrantPumpStatus CalibrantPumpConnectionStatus
        {
            get { return (eCalibrantPumpStatus)Status; }
        }
    }
    [Serializable]
    [DataContract]
    public class DryPumpStatus
    {
        [DataMember]
        public Int32 Status;
        [DataMember]
        public Int32 LifeTime;
        [DataMember]
        public Single Speed;
        [DataMember]
        public Single Temperature;
        [DataMember]
        public Single Power;

        /// <summary>
        /// Casts Status to eDryPumpStatus. LifeTime here is an Int32, unlike the Single used for
        /// the turbo pump.
        /// </summary>
        public eDryPumpStatus PumpStatus
        {
            get { return (eDryPumpStatus)Status; }
        }
    }
}
