using System;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Framework.Common;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
  [Serializable]
  [DataContract]
  public class SelfCheckSettingsUpdatedEvtData : DataStoreEventData
  {
    /// <summary>
    /// Indicates whether or not the self check process is enabled.
    /// </summary>
    [DataMember]
    public bool SelfCheckEnabled { get; set; }

    /// <summary>
    /// Indicates the weekday on which the self-check will be run.
    /// </summary>
    [DataMember]
    public String SelfCheckDay { get; set; }

    /// <summary>
    /// Specifies the time at which the self-check process should run.
    /// </summary>
    [DataMember]
    public TimeSpan TimeOfDay { get; set; }

    /// <summary>
    /// Gets or sets the polarity used for self-check.
    /// </summary>
    [DataMember]
    public eTristatePolarity Polarity { get; set; }

    /// <summary>
    /// Gets or sets the calibration mode used for self-check.
    /// </summary>
    [DataMember]
    public eCalibrationMode CalibrationMode { get; set; }

    /// <summary>
    /// Gets or sets the calibration type used for self-check.
    /// </summary>
    [DataMember]
    public eCalibrationType CalibrationType { get; set; }

    /// <summary>
    /// Gets or sets the optional calibration names used for self-check.
    /// </summary>
    [DataMember]
    public List<String> OptionalCalibrationSets { get; set; }

    /// <summary>
    /// Gets or sets the ionization source type used for self-check.
    /// </summary>
    [DataMember]
    public eSourceType IonizationMode { get; set; }

    /// <summary>
    /// Gets or sets whether or not the self check process should include the leak check.
    /// </summary>
    [DataMember]
    public bool RunLeakCheck { get; set; }

    /// <summary>
    /// Returns true when peer data is a SelfCheckSettingsUpdatedEvtData event and all the data fields
    /// are equal to the data fields of the currently stored instance.
    /// </summary>
    public override bool IsDataEqual(EventData evtData)
    {
      if (evtData is SelfCheckSettingsUpdatedEvtData selfCheckSettingsUpdatedEvtData)
      {
        // Every setting must match. OptionalCalibrationSets must have the same order, and a null
        // list on either side throws.
        return selfCheckSettingsUpdatedEvtData.SelfCheckEnabled == SelfCheckEnabled &&
               selfCheckSettingsUpdatedEvtData.SelfCheckDay == SelfCheckDay &&
               selfCheckSettingsUpdatedEvtData.TimeOfDay == TimeOfDay &&
               selfCheckSettingsUpdatedEvtData.Polarity == Polarity &&
               selfCheckSettingsUpdatedEvtData.CalibrationMode == CalibrationMode &&
               selfCheckSettingsUpdatedEvtData.CalibrationType == CalibrationType &&
               selfCheckSettingsUpdatedEvtData.OptionalCalibrationSets.SequenceEqual(OptionalCalibrationSets) &&
               selfCheckSettingsUpdatedEvtData.IonizationMode == IonizationMode &&
               selfCheckSettingsUpdatedEvtData.RunLeakCheck == RunLeakCheck;
      }
      // Unlike the other set-value events, a different event type is reported as unequal instead
      // of going to the base class.
      return false;
    }
  }
}
