using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.MethodData;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Has no data members, so the command type alone requests the report.
    /// </summary>
    public partial class GenerateReportCmdData : QUASANIXCommandData
    {
    }
}
