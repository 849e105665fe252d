using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.MethodData;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Adds no data members; those the report request carries are in GenerateReportCmdData.cs.
    /// </summary>
    public partial class GenerateReportCmdData : QUASANIXCommandData
    {
    }
}
