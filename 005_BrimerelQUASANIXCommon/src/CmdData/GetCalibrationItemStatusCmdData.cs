/*
 * Marker command data: it declares nothing beyond what its base class provides.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Utils;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class GetCalibrationItemStatusCmdData : QUASANIXCommandData
    {
    }
}
