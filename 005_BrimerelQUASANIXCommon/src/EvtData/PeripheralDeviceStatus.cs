using System;
using Brimerel.QUASANIX.Common.SystemData;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Compact peripheral status, not a data contract, used for change detection.
    /// </summary>
    [Serializable]
    public class PeripheralDeviceStatus
    {
        public eSyringePumpStatus SyringePumpStatus { get; set; }
        public eDivertValveStatus DivertAStatus { get; set; }
        public eDivertValveStatus DivertBStatus { get; set; }
        public bool IsAPPIAttached { get; set; }
        public eCalibrantPumpStatus CalibrantPumpStatus { get; set; }
        public eDryPumpStatus DryPumpStatus { get; set; }

        /// <summary>
        /// Defaults: syringe not configured, both valves unknown, calibrant pump disconnected, dry
        /// pump normal.
        /// </summary>
        public PeripheralDeviceStatus()
        {
            SyringePumpStatus = eSyringePumpStatus.NotConfigured;
            DivertAStatus = eDivertValveStatus.UnKnown;
            DivertBStatus = eDivertValveStatus.UnKnown;
            CalibrantPumpStatus = eCalibrantPumpStatus.Disconnected;
            DryPumpStatus = eDryPumpStatus.Normal;
        }
        /// <summary>
        /// The result is true only when the dry pump status differs and the grouped condition also
        /// holds.
        /// </summary>
        public bool StatusChanged(PeripheralDeviceStatus newStatus)
        {
            return (!(newStatus.SyringePumpStatus != SyringePumpStatus || newStatus.DivertAStatus != DivertAStatus || newStatus.DivertBStatus != DivertBStatus || 
                newStatus.CalibrantPumpStatus != CalibrantPumpStatus || !Brimerel.QUASANIX.Common.Config.SysInfo.Instance.IsCalcium()) || Brimerel.QUASANIX.Common.Config.SysInfo.Instance.IsAltis()) &&
                newStatus.DryPumpStatus != DryPumpStatus;
        }
    }
}
