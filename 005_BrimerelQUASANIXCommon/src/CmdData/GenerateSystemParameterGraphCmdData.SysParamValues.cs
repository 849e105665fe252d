/*
 * Adds a name and a list of double values to the partial command payload. The list is null unless
 * a caller assigns one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    public partial class GenerateSystemParameterGraphCmdData : QUASANIXCommandData
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public List<double> SysParams { get; set; }

    }   // GenerateSystemParameterGraphCmdData
}   // Brimerel.QUASANIX.Common.CmdData
