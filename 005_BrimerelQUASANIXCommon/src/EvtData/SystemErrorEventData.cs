namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;
    using Brimerel.QUASANIX.Common;

    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Framework.Common;

    /// <summary>The system error event data.</summary>
    [Serializable]
    [DataContract]
    public class SystemErrorEventData : DataStoreEventData
    {
        /// <summary>Initializes a new instance of the <see cref="SystemErrorEventData"/> class.</summary>
        public SystemErrorEventData()
        {
            // Creates an empty error so ErrorData is never null on a new instance.
            this.ErrorData = new ErrorEventData();
        }

        /// <summary>Initializes a new instance of the <see cref="SystemErrorEventData"/> class.</summary>
        /// <param name="code">The error code.</param>
        /// <param name="msg">The error message.</param>
        /// <param name="src">The source of the message event.</param>
        public SystemErrorEventData(int code, string msg, ErrorConsoleMsgSource src)
        {
            this.ErrorData = new ErrorEventData(code, msg, src);
        }

        /// <summary>Gets or sets the error data.</summary>
        [DataMember]
        public ErrorEventData ErrorData { get; set; }

        /// <summary>The is data equal.</summary>
        /// <param name="data">The data.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public override bool IsDataEqual(EventData data)
        {
            SystemErrorEventData se = data as SystemErrorEventData;
            if (se != null)
            {
                // Compares ErrorData with ==.
                return this.ErrorData == se.ErrorData;
            }

            return base.IsDataEqual(data);
        }
    }
}
