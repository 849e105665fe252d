using System;

namespace Brimerel.QUASANIX.Framework.Log
{
    /// <summary>
    /// Utility For Logging Messages.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Receive Instances OF Log Messages.
        /// </summary>
        public static Action<LogMessage> LogMessage = e => { };

        /// <summary>
        /// Log Error
        /// </summary>
        /// <param name="id">Method name.</param>
        /// <param name="source">Assembly Name + Class.</param>
        /// <param name="msg">Log message.</param>
        /// <param name="ex">Exception caught.</param>
        public static void LogError(string id, string source, string msg, Exception ex, params object[] args)
        {
            // Any exception thrown by the subscriber is swallowed, so logging can never fail the
            // caller.
            try
            {
                // The default subscriber does nothing. Messages are lost until a sink is assigned
                // to LogMessage.
                LogMessage.Invoke(new LogMessage() { LogMessageType = LogMessageType.Error, Id = id, Source = source, Msg = msg, Exception = ex, Args = args });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Log Warning
        /// </summary>
        /// <param name="id">Method name.</param>
        /// <param name="source">Assembly Name + Class.</param>
        /// <param name="msg">Log message.</param>
        public static void LogWarning(string id, string source, string msg, params object[] args)
        {
            try
            {
                // Exceptions are swallowed here the same way as in LogError.
                LogMessage.Invoke(new LogMessage() { LogMessageType = LogMessageType.Warning, Id = id, Source = source, Msg = msg, Args = args });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Log Information
        /// </summary>
        /// <param name="id">Method name.</param>
        /// <param name="source">Assembly Name + Class.</param>
        /// <param name="msg">Log message.</param>
        public static void LogInformation(string id, string source, string msg, params object[] args)
        {
            try
            {
                // Same swallowing rule, so a subscriber that throws will not interrupt the caller.
                LogMessage.Invoke(new LogMessage() { LogMessageType = LogMessageType.Information, Id = id, Source = source, Msg = msg, Args = args });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Log Debug
        /// </summary>
        /// <param name="id">Method name.</param>
        /// <param name="source">Assembly Name + Class.</param>
        /// <param name="msg">Log message.</param>
        internal static void LogDebug(string id, string source, string msg, params object[] args)
        {
            try
            {
                // Internal, so only framework code emits Debug messages.
                LogMessage.Invoke(new LogMessage() { LogMessageType = LogMessageType.Debug, Id = id, Source = source, Msg = msg, Args = args });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Log Trace
        /// </summary>
        /// <param name="id">Method name.</param>
        /// <param name="source">Assembly Name + Class.</param>
        /// <param name="msg">Log message.</param>
        internal static void LogTrace(string id, string source, string msg, params object[] args)
        {
            try
            {
                // Internal like LogDebug. Trace goes to the same single subscriber.
                LogMessage.Invoke(new LogMessage() { LogMessageType = LogMessageType.Trace, Id = id, Source = source, Msg = msg, Args = args });
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Denote Content Of Messages To Log.
    /// </summary>
    public class LogMessage
    {
        /// <summary>
        /// Setters are internal so that only Logger fills in messages.
        /// </summary>
        public LogMessageType LogMessageType { get; internal set; }

        /// <summary>
        /// Method name of the logged message.
        /// </summary>
        public string Id { get; internal set; }

        /// <summary>
        /// Assembly Name + Class.
        /// </summary>
        public string Source { get; internal set; }

        /// <summary>
        /// Logged message.
        /// </summary>
        public string Msg { get; internal set; }

        /// <summary>
        /// Exception that was caught.
        /// </summary>
        public Exception Exception { get; internal set; }

        /// <summary>
        /// Holds the params array exactly as given. It is empty when the caller passed no extra
        /// arguments.
        /// </summary>
        public object[] Args { get; internal set; }
    }
}
