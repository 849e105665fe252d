/*
 * Ten Gateshead card command payloads. Each is a [DataContract] subclass of QUASANIXCommandData
 * with no data members, so its type alone identifies the request, and each is listed in the base
 * class's known types.
 */
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.CmdData;

namespace Brimerel.QUASANIX.Common.Gateshead
{

    /// <summary>
    /// These classes carry no [Serializable], unlike most payloads in CmdData. [DataContract] is
    /// not inherited from the base, so every class here declares its own.
    /// </summary>
    [DataContract]
    public class GHActivateCardCmdData : QUASANIXCommandData
    {
        
    }

    [DataContract]
    public class GHInactivateCardCmdData : QUASANIXCommandData
    {
    }

    [DataContract]
    public class GHEjectCardCmdData : QUASANIXCommandData
    {
    }

    [DataContract]
    public class GHOptimizeXYZCardCmdData : QUASANIXCommandData
    {
    }
    [DataContract]
    public class GHManualOptimizeXYZCardCmdData : QUASANIXCommandData
    {
    }

    [DataContract]
    public class GHQuickOptimizeCmdData : QUASANIXCommandData
    {
    }

    [DataContract]
    public class GHRestoreOptimizedPositionCardCmdData : QUASANIXCommandData
    {
    }

    [DataContract]
    public class GHSetCameraLEDCmdData : QUASANIXCommandData
    {
    }
    [DataContract]
    public class GHSetTemperatureCmdData : QUASANIXCommandData
    {
    }
    [DataContract]
    public class GHEjectCardCancelCmdData : QUASANIXCommandData
    {
    }
}
