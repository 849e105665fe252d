using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Gateshead
{
    /// <summary>
    /// This class represents the dynamic properties of the Gateshead source
    /// </summary>
    [Serializable]
    [DataContract]
    public class GatesheadSourceStatus
    {
        #region Properties

        /// <summary>
        /// Gets or sets the flag that indicates if the ion source is the
        /// selected ion source
        /// </summary>
        [DataMember]
        public bool IsActiveSource { get; set; }

        /// <summary>
        /// Gets or sets the flag that indicates if the device is in the
        /// process of booting
        /// </summary>
        [DataMember]
        public bool IsBooting { get; set; }

        /// <summary>
        /// Gets or sets a flag that indicates if the interconnect is attached
        /// </summary>
        [DataMember]
        public bool IsMounted { get; set; } = false;

        /// <summary>
        /// Gets or sets the flag that indicates what the Sweep Cap is set to
        /// </summary>
        [DataMember]
        public SweepCapConf SweepCapConf { get; set; } = SweepCapConf.SWEEP_CAP_UNKNOWN;

        /// <summary>
        /// Gets or sets the X position
        /// </summary>
        [DataMember]
        public float PositionX { get; set; } = 0;

        /// <summary>
        /// Gets or sets the Y position
        /// </summary>
        [DataMember]
        public float PositionY { get; set; } = 0;

        /// <summary>
        /// Gets or sets the Z position
        /// </summary>
        [DataMember]
        public float PositionZ { get; set; } = 0;

        /// <summary>
        /// Gets or sets the high level state of the Gateshead device
        /// </summary>
        [DataMember]
        public GatesheadStates State { get; set; } = GatesheadStates.Unknown;

        #endregion // End of Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GatesheadSourceStatus" /> class .
        /// </summary>
        public GatesheadSourceStatus()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GatesheadSourceStatus" /> class .
        /// </summary>
        /// <param name="isActiveSource">true if source is active</param>
        /// <param name="isBooting">true if source is booting</param>
        /// <param name="isMounted">true if interconenct is attached</param>
        /// <param name="sweepCapConf">current value for sweep cap</param>
        /// <param name="systemState">high level state of the Gateshead device</param>
        /// <param name="positionX">Optional to apass x position, default set to 0</param>
        /// <param name="positionY">Optional to apass y position, default set to 0</param>
        /// <param name="positionZ">Optional to apass z position, default set to 0</param>
        public GatesheadSourceStatus(bool isActiveSource, bool isBooting, bool isMounted,
                                        SweepCapConf sweepCapConf, GatesheadStates systemState, float positionX = 0, float positionY = 0, float positionZ = 0)
        {
            // Position values default to 0 when omitted, so a source built without a position
            // cannot be told apart from one that really sits at the origin.
            IsActiveSource = isActiveSource;
            IsBooting = isBooting;
            IsMounted = isMounted;
            SweepCapConf = sweepCapConf;
            State = systemState;
            PositionX = positionX;
            PositionY = positionY;
            PositionZ = positionZ;
        }

        /// <summary>
        /// Function to compare the source to another source (used to look for changes)
        /// </summary>
        /// <param name="source">source to test</param>
        /// <returns>true if the objects are equal</returns>
        public bool IsEqual(GatesheadSourceStatus source)
        {
            // Position floats are compared exactly, so the smallest movement counts as a change; a
            // null source argument throws NullReferenceException.
            return (IsActiveSource == source.IsActiveSource &&
                    IsBooting == source.IsBooting &&
                    IsMounted == source.IsMounted &&
                    SweepCapConf == source.SweepCapConf &&
                    State == source.State &&
                    PositionX == source.PositionX &&
                    PositionY == source.PositionY &&
                    PositionZ == source.PositionZ
                    );
        }

        #endregion // End of Constructors
    }
}
