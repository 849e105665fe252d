/*
 * Implements ITNGLogger on top of NLog as a singleton that is created on first access. The
 * constructor checks whether it runs inside the DeviceWebApps service process, loads NLog.config
 * from the configuration directory, and then takes the class logger that every method writes to.
 * Event messages get an "Event: " prefix at Info level; Test and VI messages get their prefixes at
 * Debug level. Overloads that take a property map build a LogEventInfo so the properties travel
 * with the event.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using NLog;
using NLog.Config;
using NLog.LayoutRenderers;
using NLog.Targets;
using Brimerel.QUASANIX.Common.Log.LogRender;
using Brimerel.QUASANIX.Common.Utils;

namespace Brimerel.QUASANIX.Common.Log
{
    internal class TNGNLog : ITNGLogger
    {
        #region Private Consts

        /// <summary>
        /// Compared with Process.ProcessName, which carries no ".exe", using an exact,
        /// case-sensitive match.
        /// </summary>
        private const string DeviceWebAppsServerProcessName = "Brimerel.QUASANIX.DeviceWebApps.Service";

        #endregion Private Consts

        #region Private Members

        private static TNGNLog _instance;
        private readonly bool _isDeviceWebAppsServerProcess = false;

        private NLog.Logger _logger = null;

        #endregion Private Members

        #region Constructors

        private TNGNLog()
        {
            // Set once here. It decides both the renderer registration and which log file name
            // ReloadConfiguration uses.
            _isDeviceWebAppsServerProcess = Process.GetCurrentProcess().ProcessName.Equals(DeviceWebAppsServerProcessName);
            if (!_isDeviceWebAppsServerProcess)
            {
                // Registered before the configuration loads, so NLog.config can refer to
                // ${proc-category} in every process except the DeviceWebApps service.
                LayoutRenderer.Register<ProcessCategoryRenderer>("proc-category");
            }
            
            // The configuration must be in place before the logger is fetched. This call may set
            // _logger to "Fallback", but the next line replaces it. The fallback logger therefore
            // stays only when ReloadConfiguration is called again later and the file is still
            // missing.
            ReloadConfiguration();

            _logger = NLog.LogManager.GetCurrentClassLogger();
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Reload configuration from the configuration location
        /// </summary>
        public void ReloadConfiguration()
        {
            // The configuration is always read from NLog.config in the configuration directory.
            string configFile = Path.Combine(QUASANIXDirectory.GetConfigurationDirectory(),
                                             "NLog.config");

            // With no file, a console-only configuration that accepts every level is installed, so
            // the fatal message below can still be shown.
            if (!File.Exists(configFile))
            {
                 // kind of panic - log something - but we can't log till we configure
                LoggingConfiguration config = new LoggingConfiguration();
                var consoleTarget = new ColoredConsoleTarget("target1")
                {
                    Layout = "${date:format=HH\\:mm\\:ss} ${level} ${message} ${exception}"
                };
                config.AddTarget(consoleTarget);
                config.AddRuleForAllLevels(consoleTarget);
                NLog.LogManager.Configuration = config;  
                _logger = NLog.LogManager.GetLogger("Fallback");
                _logger.Fatal(string.Format("Could not find NLog configuration: {0}", configFile));
            }
            else
            {
                string logDir = QUASANIXDirectory.GetLogDirectory();

                NLog.LogManager.Configuration = new XmlLoggingConfiguration(configFile);
                
                // The configuration must define a FileTarget named "logfile". Otherwise target is
                // null and setting FileName below throws.
                var target = NLog.LogManager.Configuration.FindTargetByName("logfile") as FileTarget;
                if (_isDeviceWebAppsServerProcess)
                {
                    // The date in yyyy-MM-dd form is fixed into the name at load time, so this
                    // file changes only when the configuration is reloaded.
                    target.FileName = Path.Combine(logDir, "DeviceWebApps-" + System.DateTime.Today.ToString("yyyy-MM-dd") + ".log");
                }
                else
                {
                    // The configured file name layout is taken as text, single quotes are removed,
                    // and the result is placed under the log directory. Path.Combine returns the
                    // configured name unchanged when it is already a rooted path.
                    target.FileName = Path.Combine(logDir, target.FileName.ToString().Replace("'", ""));
                }
            }
        }

        /// <summary>
        /// Returns the <see cref="ITNGLogger"/> singleton
        /// </summary>
        public static TNGNLog Instance
        {
            get
            {
                // Lazy creation: the first read of Instance runs the constructor and with it the
                // configuration load.
                if (_instance == null)
                {
                    _instance = new TNGNLog();
                }

                return _instance;
            }
        }
        #endregion Public Properties

        #region ITNGLogger implementation

        /// <summary>
        /// Does nothing; calling it does not force NLog targets to write out buffered entries.
        /// </summary>
        public void FlushLogs()
        {
        }

        public void LogDebug(string msg)
        {
            _logger.Debug(msg); 
        }

        public void LogDebug(string fmt, params object[] args)
        {
            // NLog treats fmt as a message template that is filled from args.
            _logger.Debug(fmt, args);
        }

        public void LogError(string msg)
        {
            _logger.Error(msg);
        }

        public void LogError(System.Exception ex, string msg)
        {
            _logger.Error(ex, msg);
        }

        public void LogError(System.Exception ex)
        {
            _logger.Error(ex);
        }

        public void LogError(string fmt, params object[] args)
        {
            _logger.Error(fmt, args);
        }

        public void LogError(System.Exception ex, string fmt, params object[] args)
        {
            // Arguments are formatted with string.Format here rather than by NLog; a plain message
            // with braces and no arguments is logged as it is.
            _logger.Error(ex, LoggerFacade.ModuleLogger.FormatMessage(fmt, args));
        }

        public void LogEvent(string msg)
        {
            // Events are written at Info level; "Event: " is the only thing that sets them apart
            // from plain info messages.
            _logger.Info("Event: " + msg);
        }

        public void LogEvent(string fmt, params object[] args)
        {
            // The prefix is joined to the template, so placeholders in fmt are still filled from
            // args.
            _logger.Info("Event: " + fmt, args);
        }

        public void LogInfo(string msg)
        {
            _logger.Info(msg);
        }

        public void LogInfo(string fmt, params object[] args)
        {
            _logger.Info(fmt, args);
        }

        public void LogTest(string msg)
        {
            _logger.Debug("Test: " + msg);
        }

        public void LogTest(string fmt, params object[] args)
        {
            _logger.Debug("Test: " + fmt, args);
        }

        public void LogVI(string msg)
        {
            _logger.Debug("VI: " + msg);
        }

        public void LogVI(string fmt, params object[] args)
        {
            _logger.Debug("VI: " + fmt, args);
        }

        public void LogWarning(string msg)
        {
            _logger.Warn(msg);
        }

        public void LogWarning(System.Exception ex, string msg)
        {
            _logger.Warn(ex, msg);
        }

        public void LogWarning(string fmt, params object[] args)
        {
            _logger.Warn(fmt, args);
        }

        public void LogWarning(System.Exception ex, string fmt, params object[] args)
        {
            _logger.Warn(ex, LoggerFacade.ModuleLogger.FormatMessage(fmt, args));
        }

        /// <summary>
        /// simple overload that takes a map of properties that are added to the core NLog LogEventInfo class
        /// </summary>
        /// <param name="properties">property set</param>
        /// <param name="msg">message format</param>
        public void LogInfo(IDictionary<object, object> properties, string msg)
        {
            // The property-map overloads go through buildLogEventInfo so the properties are
            // attached to this event only.
            var info = buildLogEventInfo(msg, LogLevel.Info, properties);
            _logger.Log(info);
        }

        public void LogDebug(IDictionary<object, object> properties, string msg)
        {
            var info = buildLogEventInfo(msg, LogLevel.Debug, properties);
            _logger.Log(info);
        }

        public void LogWarning(IDictionary<object, object> properties, string msg)
        {
            var info = buildLogEventInfo(msg, LogLevel.Warn, properties);
            _logger.Log(info);
        }

        public void LogWarning(System.Exception ex, IDictionary<object, object> properties, string msg)
        {
            var info = buildLogEventInfo(msg, LogLevel.Warn, properties);
            info.Exception = ex;
            _logger.Log(info);
        }


        public void LogError(IDictionary<object, object> properties, string msg)
        {
            var info = buildLogEventInfo(msg, LogLevel.Error, properties);
            _logger.Log(info);
        }

        public void LogError(System.Exception ex, IDictionary<object, object> properties, string msg)
        {
            var info = buildLogEventInfo(msg, LogLevel.Error, properties);
            info.Exception = ex;
            _logger.Log(info);
        }

        public void LogEvent(IDictionary<object, object> properties, string msg)
        {
            var info = buildLogEventInfo("Event: " + msg, LogLevel.Info, properties);
            _logger.Log(info);
        }

        public void LogTest(IDictionary<object, object> properties, string msg)
        {
            var info = buildLogEventInfo("Test: " + msg, LogLevel.Debug, properties);
            _logger.Log(info);
        }

        public void LogVI(IDictionary<object, object> properties, string msg)
        {
            var info = buildLogEventInfo("VI: " + msg, LogLevel.Debug, properties);
            _logger.Log(info);
        }
        #endregion ITNGLogger implementation

        /// <summary>
        /// convenience method to build a log event basic on the supplied properties
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="level"></param>
        /// <param name="properties"></param>
        /// <returns></returns>
        private LogEventInfo buildLogEventInfo(string msg, LogLevel level, IDictionary<object, object> properties)
        {
            // A null msg becomes an empty message and null properties add none. Keys and values
            // are copied into the event's Properties one by one.
            LogEventInfo info = new LogEventInfo();

            msg = msg ?? "";
            
            info.Level = level;
            info.Message = msg;
            if (properties != null)
            {
                foreach (var kvp in properties)
                {
                    info.Properties[kvp.Key] = kvp.Value;
                }
            }

            return info;
        }

        public void LogTrace(string fmt, params object[] args)
        {
            // Null properties, so the event carries only the formatted message.
            LogTrace(null, fmt, args);
        }

        public void LogTrace(IDictionary<object, object> properties, string fmt, params object[] args)
        {
            // string.Format is used, so a null fmt throws, and so do stray braces when args are
            // given.
            var info = buildLogEventInfo(LoggerFacade.ModuleLogger.FormatMessage(fmt, args), LogLevel.Trace, properties);
            _logger.Log(info);
        }


        public void LogMessage(LoggerFacade.FilterLevels facadeLevel, System.Exception ex, string msg, IDictionary<object, object> properties)
        {
            LogLevel nlogLevel;
            // All maps to Info and Off maps to Off. Values not listed also fall back to Info.
            switch (facadeLevel)
            {
                case LoggerFacade.FilterLevels.All:
                    nlogLevel = LogLevel.Info;
                    break;
                case LoggerFacade.FilterLevels.Trace:
                    nlogLevel = LogLevel.Trace;
                    break;
                case LoggerFacade.FilterLevels.Debug:
                    nlogLevel = LogLevel.Debug;
                    break;
                case LoggerFacade.FilterLevels.Info:
                    nlogLevel = LogLevel.Info;
                    break;
                case LoggerFacade.FilterLevels.Warn:
                    nlogLevel = LogLevel.Warn;
                    break;
                case LoggerFacade.FilterLevels.Error:
                    nlogLevel = LogLevel.Error;
                    break;
                case LoggerFacade.FilterLevels.Fatal:
                    nlogLevel = LogLevel.Fatal;
                    break;
                case LoggerFacade.FilterLevels.Off:
                    nlogLevel = LogLevel.Off;
                    break;
                default:
                    nlogLevel = LogLevel.Info;
                    break;
            }
           

            // The level from the switch above and the caller's properties are combined into one
            // event.
            var info = buildLogEventInfo(msg, nlogLevel, properties);


            // The exception is stored in info.Exception and also as a property named "Exception".
            if (ex != null)
            {
                info.Exception = ex;
                info.Properties["Exception"] = ex;
            }
            
            _logger.Log(info);
        }

    }
}
