/*
 * Command payload holding a calibration mix type and a source type as public fields, which are
 * serialized because each is marked [DataMember].
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class CalibrationSettingCmdData : QUASANIXCommandData
    {
        [DataMember]
        public eCalMixType CalMixType;

        [DataMember]
        public eCalSourceType CalSourceType;
    }
}
