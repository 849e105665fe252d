/*
 * Event data that carries a list of calibration settings, the calibration routine name and a flag
 * telling whether an activity step commanded it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.CalibrationConfig;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable, DataContract]
    public class CalibrationSettingsEventData : QUASANIXEventData
    {
        #region Properties

        /// <summary>
        /// Has no initializer and is set in no constructor, so it stays null until assigned.
        /// </summary>
        [DataMember]
        public List<CalibrationSetting> Settings { get; set; }

        [DataMember]
        public string CalibrationRoutine { get; set; }

        /// <summary>
        /// Calibration is commanded from Activity Step
        /// </summary>
        [DataMember]
        public bool IsFromActivity { get; set; }

        #endregion
    }
}
