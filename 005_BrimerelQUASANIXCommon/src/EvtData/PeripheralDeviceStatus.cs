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
            CalibrantPumpStatus = eCalibrantPumpStatus.CP_NOT_CONNECTED;
            DryPumpStatus = eDryPumpStatus.Normal;
        }
        /// <summary>
        /// True when the syringe, a divert valve or the calibrant status differs, or when the dry
        /// pump status differs on an instrument that is not Calcium, or is Altis.
        /// </summary>
        public bool StatusChanged(PeripheralDeviceStatus newStatus)
        {
            return newStatus.SyringePumpStatus != SyringePumpStatus || newStatus.DivertAStatus != DivertAStatus || newStatus.DivertBStatus != DivertBStatus || 
                newStatus.CalibrantPumpStatus != CalibrantPumpStatus ||
                (newStatus.DryPumpStatus != DryPumpStatus && (!Brimerel.QUASANIX.Common.Config.SysInfo.Instance.IsCalcium() || Brimerel.QUASANIX.Common.Config.SysInfo.Instance.IsAltis()));
        }
    }
}
