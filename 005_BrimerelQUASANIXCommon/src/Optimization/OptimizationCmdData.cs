/*
 * Data members for the optimization command payloads. The classes are declared partial, so other
 * declarations of the same classes may add attributes or members. The abort payload adds nothing
 * here.
 */
using Brimerel.QUASANIX.Common.Optimization;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.CmdData;
using Brimerel.QUASANIX.Common.Config;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.Optimization
{
    public partial class OptimizationStartCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Holds the process settings as one OptimizationStateParams object, null unless assigned.
        /// </summary>
        [DataMember]
        public OptimizationStateParams OptimizationProcessProperties { get; set; }
    }

    public partial class OptimizationAbortCmdData : QUASANIXCommandData
    {
    }

    public partial class OptimizationSyringeChangedCmdData : QUASANIXCommandData
    {
        [DataMember]
        public eStartRun StartRunType { get; set; }
    }

    public partial class OptimizationSaveToDBCmdData : QUASANIXCommandData
    {
        [DataMember]
        public string UniqueID { get; set; }
    }

    public partial class OptimizationGetCompoundInfoCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// CompoundNames is a public field with no initializer, so it is null until a sender
        /// assigns a list.
        /// </summary>
        [DataMember]
        public List<string> CompoundNames;
    }

}
