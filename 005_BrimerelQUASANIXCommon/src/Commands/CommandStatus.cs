/*
 * Command outcome codes numbered 0 to 8, covering batch start and end, per-command progress, and
 * failure kinds.
 */
namespace Brimerel.QUASANIX.Common.Commands
{
    public enum CommandStatus
    {
        BatchStarted = 0,
        BatchComplete = 1,
        Started = 2,
        Success = 3,
        Failed = 4,
        Cancelled = 5,
        Error = 6,
        ParamReady = 7,
        InvalidCommandID = 8
    } // CommandStatus

} // Brimerel.QUASANIX.Common.Commands
