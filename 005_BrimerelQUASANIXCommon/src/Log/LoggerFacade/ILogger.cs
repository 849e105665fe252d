/*
 * Logger facade contract. The fatal, error and warning methods take an optional numeric id, an
 * exception and a composite format string with arguments. The lower levels take only the format.
 */
using System;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.Log.LoggerFacade
{
    public interface ILogger
    {
        FilterLevels FilterLevel { get; set; }

        void LogFatal(int? errorId, Exception ex, string fmt, params object[] args);
        void LogError(int? errorId, Exception ex, string fmt, params object[] args);
        void LogWarning(int? errorId, Exception ex, string fmt, params object[] args);

        void LogInformation(string fmt, params object[] args);
        void LogStackTrace(string fmt, params object[] args);
        void LogDebug(string fmt, params object[] args);

        /// <summary>
        /// properties defaults to null, so callers may pass only the level, exception and message.
        /// </summary>
        void LogMessage(
            FilterLevels level,
            Exception ex,
            string message,
            IDictionary<object, object> properties = null);
    }
}
