/*
 * Logging contract with one overload family per category: info, debug, warning, error, trace,
 * event, test and VI. Most categories offer a plain message, a message with a property dictionary,
 * and a format string with arguments. Warning and error also take an exception. LogMessage picks
 * the level from a LoggerFacade FilterLevels value instead of from the method name.
 */
using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.Log
{
    public interface ITNGLogger
    {
        // LogInfo
        void LogInfo(string msg);
        /// <summary>
        /// The dictionary carries extra key/value properties alongside the message, and its keys
        /// are typed as object, not string.
        /// </summary>
        void LogInfo(IDictionary<object, object> properties, string msg);

        #region Old interface to be removed

        /// <summary>
        /// C# prefers the normal form over the expanded params form, so a call with a single string
        /// binds to LogInfo(string msg), not to this overload. The same holds for the other
        /// fmt/args pairs.
        /// </summary>
        void LogInfo(string fmt, params object[] args);

        #endregion

        // LogDebug 
        void LogDebug(string msg);
        void LogDebug(IDictionary<object, object> properties, string msg);

        #region Old interface to be removed

        void LogDebug(string fmt, params object[] args);

        #endregion

        // LogWarning
        void LogWarning(string msg);
        void LogWarning(IDictionary<object, object> properties, string msg);
        /// <summary>
        /// The exception comes first, then the properties, then the text. The error family below
        /// uses the same order.
        /// </summary>
        void LogWarning(System.Exception ex, IDictionary<object, object> properties, string msg);
        void LogWarning(System.Exception ex, string msg);

        #region Old interface to be removed

        void LogWarning(string fmt, params object[] args);
        void LogWarning(System.Exception ex, string fmt, params object[] args);

        #endregion

        // LogError
        void LogError(string msg);
        void LogError(IDictionary<object, object> properties, string msg);
        void LogError(System.Exception ex, IDictionary<object, object> properties, string msg);
        void LogError(System.Exception ex, string msg);
        /// <summary>
        /// This overload takes only the exception and has no message text.
        /// </summary>
        void LogError(System.Exception ex);

        #region Old interface to be removed

        void LogError(string fmt, params object[] args);
        void LogError(System.Exception ex, string fmt, params object[] args);

        #endregion

        // LogMessage
        void LogMessage(LoggerFacade.FilterLevels level, System.Exception ex, string msg, IDictionary<object, object> properties);

        #region Old interface to be removed

        // LogTrace
        void LogTrace(string fmt, params object[] args);
        /// <summary>
        /// Unlike the other property overloads, this one takes a format string with arguments
        /// instead of a plain message.
        /// </summary>
        void LogTrace(IDictionary<object, object> properties, string fmt, params object[] args);

        #endregion

        // LogEvent
        void LogEvent(string msg);

        #region Old interface to be removed

        void LogEvent(string fmt, params object[] args);

        #endregion

        void LogEvent(IDictionary<object, object> properties, string msg);

        // LogTest
        void LogTest(string msg);

        #region Old interface to be removed

        void LogTest(string fmt, params object[] args);

        #endregion

        void LogTest(IDictionary<object, object> properties, string msg);

        #region Old interface to be removed

        // LogVI
        void LogVI(string msg);
        void LogVI(string fmt, params object[] args);
        void LogVI(IDictionary<object, object> properties, string msg);

        #endregion

        /// <summary>
        /// Takes no arguments, so it acts on whatever the implementation has buffered.
        /// </summary>
        void FlushLogs();
        void ReloadConfiguration();
    }
}
