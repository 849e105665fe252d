namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;

    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Common;
    using Brimerel.QUASANIX.Common.Config;

    using Brimerel.QUASANIX.Framework.Common;

    /// <summary>The analysis state event data.</summary>
    [Serializable]
    [DataContract]
    public class AnalysisStateEventData : DataStoreEventData
    {
        /// <summary>The analysis state.</summary>
        [DataMember]
        public AnalysisState AnalysisState;

        /// <summary>The error.</summary>
        [DataMember]
        public uint Error;

        /// <summary>Initializes a new instance of the <see cref="AnalysisStateEventData"/> class.</summary>
        public AnalysisStateEventData()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="AnalysisStateEventData"/> class.</summary>
        /// <param name="astate">The analysis state.</param>
        /// <param name="error">The error.</param>
        public AnalysisStateEventData(AnalysisState astate, uint error)
        {
            this.AnalysisState = astate;
            this.Error = error;
        }

        /// <summary>The is data equal.</summary>
        /// <param name="data">The data.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public override bool IsDataEqual(EventData data)
        {
            // A different event type falls through to the base comparison.
            var d = data as AnalysisStateEventData;
            if (d != null)
            {
                // Equal only when both the state and the error code match.
                return this.AnalysisState == d.AnalysisState && this.Error == d.Error;
            }

            return base.IsDataEqual(data);
        }
    }
}
