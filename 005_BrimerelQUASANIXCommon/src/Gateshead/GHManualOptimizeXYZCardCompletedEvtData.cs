using System;
using Brimerel.QUASANIX.Common;
using System.Runtime.Serialization;


namespace Brimerel.QUASANIX.Common.Gateshead
{
    /// <summary>
    /// This class represents the data passed to a completed event handler for a
    /// manual action on the Gateshead cartridges (M xy z axis)
    /// </summary>
    ///
    [Serializable]
    [DataContract]
    public class GHManualOptimizeXYZCardCompletedEvtData : GHActionCompletedEvtData
    {
        #region Properties

        /// <summary>
        /// Identifies which card slot the manual move was made on.
        /// </summary>
        [DataMember]
        public GatesheadCardLocation Location { get; set; }

        /// <summary>
        /// The axis the manual optimization move ran along; together with Direction it describes
        /// the single step that completed.
        /// </summary>
        [DataMember]
        public GatesheadOptimizationMoveAxis Axis { get; set; }

        [DataMember]
        public GatesheadTravelDirection Direction { get; set; }

        #endregion // End of Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GHManualOptimizeXYZCardCompletedEvtData" /> class .
        /// </summary>
        public GHManualOptimizeXYZCardCompletedEvtData()
        {
        }

        #endregion // End of Constructors
    }
}
