using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Event data for the On Instrument Label changed command
    /// </summary>
    [Serializable, DataContract]
    public class InstrumentLabelUpdateEventData : DiagnosticDataSystemCommandEvtData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentLabelUpdateEventData"/> class.
        /// </summary>
        /// <param name="cmdParams">The command parameters.</param>
        public InstrumentLabelUpdateEventData(Dictionary<string, string> cmdParams) : base(cmdParams) { }
    }
}
