/*
 * Settings for a scheduled system self-check. They cover alert choices, the schedule day and time,
 * optional calibration sets, polarity, calibration mode and type, ionization mode, and whether a
 * leak check runs. The two alert choices are public fields, and the rest are auto-properties.
 * Every member is marked [DataMember].
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class SystemSelfCheckCmdData : QUASANIXCommandData
    {
        [DataMember]
        public bool AlertWhenSelfCheckFails;

        [DataMember]
        public bool AlertAndRecalWhenCheckFails;

        /// <summary>
        /// Day and time are plain strings. Nothing here checks their format or ties them to the
        /// WeekDay or DayTime enums.
        /// </summary>
        [DataMember]
        public string ScheduledDay
        {
            get;
            set;
        }

        [DataMember]
        public string ScheduledTime
        {
            get;
            set;
        }

        /// <summary>
        /// The list has no initializer, so it is null until assigned.
        /// </summary>
        [DataMember]
        public List<string> OptionalCalibrationSets
        {
            get;
            set;
        }

        [DataMember]
        public eTristatePolarity Polarity
        {
            get;
            set;
        }

        [DataMember]
        public eCalibrationMode CalibrationMode
        {
            get;
            set;
        }

        [DataMember]
        public eCalibrationType CalibrationType
        {
            get;
            set;
        }

        [DataMember]
        public eSourceType IonizationMode
        {
            get;
            set;
        }

        [DataMember]
        public bool RunLeakCheck
        {
            get;
            set;
        }
    }
}
