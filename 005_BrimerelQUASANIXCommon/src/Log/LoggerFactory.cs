/*
 * Adapts Microsoft.Extensions.Logging to the program's static Logger class. Every category gets
 * the same shared InternalLogger, which turns each call into one message string and forwards it to
 * a Logger method chosen by level. AddProvider and Dispose do nothing, so added providers are
 * ignored and the factory holds no resources. Scopes are accepted but carry no state.
 */
using Microsoft.Extensions.Logging;
using System;

namespace Brimerel.QUASANIX.Common.Log
{
    /// <summary>
    /// A LoggerFactory implementation that exposes a (partial) implementation of <see cref="ILogger"/>
    /// </summary>
    public class LoggerFactory : Microsoft.Extensions.Logging.ILoggerFactory
    {
        /// <summary>
        /// Gets the static instance of the LoggerFactory in place
        /// </summary>
        public static LoggerFactory Instance = new LoggerFactory();

        /// <summary>
        /// One instance shared by every category; CreateLogger ignores categoryName, so no category
        /// name reaches the output.
        /// </summary>
        private static ILogger _logger = new InternalLogger();

        /// <inheritdoc/>
        public void AddProvider(ILoggerProvider provider)
        {
        }

        /// <inheritdoc/>
        public ILogger CreateLogger(string categoryName)
        {
            return _logger;
        }

        /// <inheritdoc/>
        public void Dispose()
        {
        }

        /// <summary>
        /// An internal logger
        /// </summary>
        internal class InternalLogger : ILogger
        {
            /// <inheritdoc/>
            public IDisposable BeginScope<TState>(TState state)
            {
                // Each call returns a new empty disposable, so BeginScope and using blocks work
                // but add nothing to the messages.
                return new LoggerState();
            }

            /// <inheritdoc/>
            public bool IsEnabled(LogLevel logLevel)
            {
                // Reports Information, Warning, Error, Critical and None as enabled, and Trace and
                // Debug as disabled. Log does not check this itself, so a direct Log call at Trace
                // or Debug is still forwarded.
                return logLevel > LogLevel.Debug;
            }

            /// <inheritdoc/>
            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
            {

                // The message source is chosen in order: the formatter, then the exception
                // message, then state.ToString(). When all three are null, nothing is logged.
                string message = string.Empty;

                if (formatter != null)
                {
                    message = formatter(state, exception);
                }
                else if (exception != null)
                {
                    message = exception.Message;
                }
                else if (state != null)
                {
                    message = state.ToString();
                }
                else
                {
                    return;
                }

                // Critical shares LogError with Error. None is written as information rather than
                // suppressed.
                switch (logLevel)
                {
                    case LogLevel.Trace:
                        Logger.LogTrace(message);
                        break;
                    case LogLevel.Debug:
                        Logger.LogDebug(message);
                        break;
                    case LogLevel.Information:
                        Logger.LogInfo(message);
                        break;
                    case LogLevel.Warning:
                        // Only Warning, Error and Critical pass the exception on; at the other
                        // levels it appears only if the formatter put it into the message.
                        Logger.LogWarning(exception, message);
                        break;
                    case LogLevel.Error:
                        Logger.LogError(exception, message);
                        break;
                    case LogLevel.Critical:
                        Logger.LogError(exception, message);
                        break;
                    case LogLevel.None:
                        Logger.LogInfo(message);
                        break;
                }
            }

            /// <summary>
            /// An internal class to support <see cref="IDisposable"/>
            /// </summary>
            internal class LoggerState : IDisposable
            {
                public void Dispose()
                {
                }
            }
        }
    }
}
