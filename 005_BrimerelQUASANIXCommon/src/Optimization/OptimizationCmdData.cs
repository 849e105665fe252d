using Brimerel.QUASANIX.Common.Optimization;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.CmdData;
using Brimerel.QUASANIX.Common.Config;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.Optimization
{
    /// <summary>
    /// Starts optimization with the given process parameters.
    /// </summary>
    [DataContract]
    public class OptimizationStartCmdData : QUASANIXCommandData
    {
        [DataMember]
        public OptimizationStateParams OptimizationProcessProperties { get; set; }
    }

    /// <summary>
    /// Has no data members, so the command type alone aborts the run.
    /// </summary>
    [DataContract]
    public class OptimizationAbortCmdData : QUASANIXCommandData
    {
    }

    /// <summary>
    /// Sent after the syringe is changed. It says how to restart the run.
    /// </summary>
    [DataContract]
    public class OptimizationSyringeChangedCmdData : QUASANIXCommandData
    {
        [DataMember]
        public eStartRun StartRunType { get; set; }
    }

    /// <summary>
    /// Saves the result identified by UniqueID.
    /// </summary>
    [DataContract]
    public class OptimizationSaveToDBCmdData : QUASANIXCommandData
    {
        [DataMember]
        public string UniqueID { get; set; }
    }

    /// <summary>
    /// A public field that may arrive null.
    /// </summary>
    [DataContract]
    public class OptimizationGetCompoundInfoCmdData : QUASANIXCommandData
    {
        [DataMember]
        public List<string> CompoundNames;
    }

}
