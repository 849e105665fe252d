namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;

    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Framework.Common;

    /// <summary>The error event data.</summary>
    [Serializable]
    [DataContract]
    public class ErrorEventData : QUASANIXEventData
    {
        /// <summary>Gets or sets the error code.</summary>
        [DataMember]
        public int ErrorCode;

        /// <summary>Gets or sets the error message.</summary>
        [DataMember]
        public string ErrorMsg;

        /// <summary>Gets or sets the error severity.</summary>
        [DataMember]
        public string Severity;

        /// <summary>Gets or sets the IsRecovered status.</summary>
        [DataMember]
        public bool IsRecovered;

        /// <summary>Gets or sets the params.</summary>
        [DataMember]
        public System.Collections.Generic.List<string> Params;

        /// <summary>Gets or sets the console message source.</summary>
        [DataMember]
        public Brimerel.QUASANIX.Common.EvtData.ErrorConsoleMsgSource ErrorDataSource;

        /// <summary>Initializes a new instance of the <see cref="ErrorEventData"/> class.</summary>
        public ErrorEventData()
        {
            // Params stays null with this constructor. Only the coded constructor creates the
            // list.
            this.IsRecovered = false;
        }

        /// <summary>Initializes a new instance of the <see cref="ErrorEventData"/> class.</summary>
        /// <param name="code">The error code.</param>
        /// <param name="msg">The error message.</param>
        /// <param name="src">The source of the message event.</param>
        public ErrorEventData(int code, string msg, Brimerel.QUASANIX.Common.EvtData.ErrorConsoleMsgSource src)
        {
            this.ErrorCode = code;
            this.ErrorMsg = msg;
            this.Params = new System.Collections.Generic.List<string>();
            this.ErrorDataSource = src;
            this.IsRecovered = false;
        }

        /// <summary>The is data equal.</summary>
        /// <param name="data">The data.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public override bool IsDataEqual(EventData data)
        {
            ErrorEventData errData = data as ErrorEventData;
            if (errData != null)
            {
                // Only the code and the source are compared. A different message, severity or
                // recovery flag still counts as equal.
                return this.ErrorCode == errData.ErrorCode && this.ErrorDataSource == errData.ErrorDataSource;
            }

            return base.IsDataEqual(data);
        }
    }
}
