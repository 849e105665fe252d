/*
 * Payload bundling calibration settings and self-check settings with a flag that says whether
 * self-check is enabled. All three are public fields marked [DataMember].
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class SysInfoUpdateCmdData : QUASANIXCommandData
    {
        [DataMember]
        public CalibrationSettingCmdData CalibrationSettingData;

        [DataMember]
        public SystemSelfCheckCmdData SystemSelfCheckData;

        [DataMember]
        public bool IsSelfCheckEnabled;

        public SysInfoUpdateCmdData()
        {
            CalibrationSettingData = null;
            SystemSelfCheckData = null;
            // When built through this constructor, self-check starts enabled and both settings
            // objects are null, so readers must check for null before use.
            IsSelfCheckEnabled = true;
        }
    }
}
