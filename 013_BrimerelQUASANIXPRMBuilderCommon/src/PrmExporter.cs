/*
 * Defines log records that hold a timestamp, an index and a message, plus a collapsible variant
 * that nests more entries. Their auto-properties raise no change notifications.
 */
using System;
using System.Collections.Generic;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.Common
{
    public class LogEntry : PropertyChangedBase
    {
        public DateTime DateTime { get; set; }
        public int Index { get; set; }
        public string Message { get; set; }
    }

    public class CollapsibleLogEntry : LogEntry
    {
        public List<LogEntry> Contents { get; set; }
    }
}
