/*
 * Forwards a string-to-string command-parameter dictionary to its diagnostic-command base class
 * and adds nothing else, so the type itself is what marks this event.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// EventData for starting/ending self check state
    /// </summary>
    [DataContract]
    [Serializable]
    public class ToggleSelfCheckEventData : DiagnosticDataSystemCommandEvtData
    {
        public ToggleSelfCheckEventData(Dictionary<string, string> cmdParams)
            : base(cmdParams)
        {
        }
    }
}
