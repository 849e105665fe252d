namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;
    using System.Runtime.Serialization;
    using Brimerel.QUASANIX.Framework.Common;

    /// <summary>
    /// System Params Changed Event
    /// </summary>
    [Serializable]
    [DataContract]
    public class SysParamDataChangedEventData : QUASANIXEventData
    {
        /// <summary>
        /// Gets or sets the parameter type
        /// </summary>
        [DataMember]
        public short ParamType;

        /// <summary>
        /// Gets or sets a value whether if it is a downloaded parameter.
        /// </summary>
        [DataMember]
        public bool IsDownloadEvent;

        /// <summary>
        /// Initializes a new instance of the <see cref="SysParamDataChangedEventData"/> class.
        /// </summary>
        /// <param name="paramType">Index of parameter that's changed.</param>
        public SysParamDataChangedEventData(short paramType)
        {
            // IsDownloadEvent starts false, and the sender sets it when the change came from a
            // download.
            ParamType = paramType;
            IsDownloadEvent = false;
        }
    }
}
