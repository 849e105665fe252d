namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;

    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Common.Devices;
    using Brimerel.QUASANIX.Framework.Common;

    /// <summary>The analysis state event data.</summary>
    [Serializable]
    [DataContract]
    public class InstrumentAnalysisStateEventData : DataStoreEventData
    {
        /// <summary>The analysis state.</summary>
        [DataMember]
        public InstrumentAnalysisState AnalysisState;

        /// <summary>The error.</summary>
        [DataMember]
        public uint Error;

        /// <summary>Initializes a new instance of the <see cref="InstrumentAnalysisStateEventData"/> class.</summary>
        public InstrumentAnalysisStateEventData()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="InstrumentAnalysisStateEventData"/> class.</summary>
        /// <param name="astate">The analysis state.</param>
        /// <param name="error">The error.</param>
        public InstrumentAnalysisStateEventData(InstrumentAnalysisState astate, uint error)
        {
            this.AnalysisState = astate;
            this.Error = error;
        }

        /// <summary>The is data equal.</summary>
        /// <param name="data">The data.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public override bool IsDataEqual(EventData data)
        {
            var d = data as InstrumentAnalysisStateEventData;
            if (d != null)
            {
                // Equal only when both the state and the error code match. Other event types go to
                // the base comparison.
                return this.AnalysisState == d.AnalysisState && this.Error == d.Error;
            }

            return base.IsDataEqual(data);
        }
    }
}
