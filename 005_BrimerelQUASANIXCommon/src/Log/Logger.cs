using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Brimerel.QUASANIX.Common.Log.LoggerFacade;
using Brimerel.QUASANIX.Common.Utils;
using Brimerel.QUASANIX.Framework.Log;
using Debugger = System.Diagnostics.Debugger;

namespace Brimerel.QUASANIX.Common.Log
{
  /// <summary>
  /// Static facade over the process-wide logger; every call is forwarded unchanged to the shared
  /// instance, so this class holds no state of its own.
  /// </summary>
  public static class Logger
  {
    //===========================================================================
    //===========================================================================
    #region Blocknest

    /// <summary>
    /// Gets/Creates the single instance object.
    /// </summary>
    private static ITNGLogger Instance
    {
      // Resolved on every call rather than cached, so each log call goes to whatever instance the
      // shared logger currently exposes.
      get { return TNGNLog.Instance; }
    }

    #endregion // Blocknest

    //===========================================================================
    //===========================================================================
    #region Public Methods

    /// <summary>
    /// Subscribes to the log messages raised by the framework.
    /// </summary>
    public static void Initialize()
    {
      // Each call adds another handler, so calling this twice makes every framework message be
      // logged twice; call it once per process.
      Framework.Log.Logger.LogMessage += OnLogMessage;   
    }

    #endregion // Start

    #region EnableConsole

    /// <summary>
    /// Has no effect.
    /// </summary>
    /// <param name="isEnable">if set to <c>true</c> [is enable].</param>
    public static void EnableConsole(bool isEnable)
    {
    }

    #endregion //EnableConsole

    #region Logging Methods

    //===========================================================================
    // Logging Methods
    //===========================================================================

    /// <summary>
    /// Logs the info.
    /// </summary>
    /// <param name="msg">The MSG.</param>
    public static void LogInfo(string msg)
    {
      Instance.LogInfo(msg);
    }

    /// <summary>
    /// Logs the info.
    /// </summary>
    /// <param name="fmt">The FMT.</param>
    /// <param name="args">The args.</param>
    public static void LogInfo(string fmt, params object[] args)
    {
      Instance.LogInfo(fmt, args);
    }

    /// <summary>
    /// Logs the info.
    /// </summary>
    /// <param name="properties">Additional information attach to the logs</param>
    /// <param name="message">The message.</param>
    public static void LogInfo(IDictionary<object, object> properties, string message)
    {
      Instance.LogInfo(properties, message);
    }


    //===========================================================================

    /// <summary>
    /// Logs the debug.
    /// </summary>
    /// <param name="msg">The MSG.</param>
    public static void LogDebug(string msg)
    {
      Instance.LogDebug(msg);
    }

    /// <summary>
    /// Logs the debug.
    /// </summary>
    /// <param name="fmt">The FMT.</param>
    /// <param name="args">The args.</param>
    public static void LogDebug(string fmt, params object[] args)
    {
      Instance.LogDebug(fmt, args);
    }

    /// <summary>
    /// Logs the debug.
    /// </summary>
    /// <param name="properties">The properties.</param>
    /// <param name="message">The message.</param>
    public static void LogDebug(IDictionary<object, object> properties, string message)
    {
      Instance.LogDebug(properties, message);
    }

    //===========================================================================

    /// <summary>
    /// Logs the warning.
    /// </summary>
    /// <param name="msg">The MSG.</param>
    public static void LogWarning(string msg)
    {
      Instance.LogWarning(msg);
    }

    /// <summary>
    /// Logs the warning.
    /// </summary>
    /// <param name="properties">The properties.</param>
    /// <param name="message">The message.</param>
    public static void LogWarning(IDictionary<object, object> properties, string message)
    {
      // Routed through the generic entry point with a null exception, because the instance is not
      // called here with a properties-only warning overload.
      Instance.LogMessage(FilterLevels.Warn, null, message, properties);
    }

    /// <summary>
    /// Logs the warning.
    /// </summary>
    /// <param name="ex"></param>
    /// <param name="msg">The MSG.</param>
    public static void LogWarning(Exception ex, string msg)
    {
      Instance.LogWarning(ex, msg);
    }

    public static void LogWarning(Exception ex, IDictionary<object, object> properties, string message)
    {
      Instance.LogWarning(ex, properties, message);
    }

    /// <summary>
    /// Logs the warning.
    /// </summary>
    /// <param name="fmt">The FMT.</param>
    /// <param name="args">The args.</param>
    public static void LogWarning(string fmt, params object[] args)
    {
      Instance.LogWarning(fmt, args);
    }

    /// <summary>
    /// Logs the warning.
    /// </summary>
    /// <param name="ex"></param>
    /// <param name="fmt">The FMT.</param>
    /// <param name="args">The args.</param>
    public static void LogWarning(Exception ex, string fmt, params object[] args)
    {
      Instance.LogWarning(ex, fmt, args);
    }

    //===========================================================================

    /// <summary>
    /// Logs the error.
    /// </summary>
    /// <param name="msg">The MSG.</param>
    public static void LogError(string msg)
    {
      Instance.LogError(msg);
    }

    public static void LogError(IDictionary<object, object> properties, string message)
    {
      Instance.LogError(properties, message);
    }
    /// <summary>
    /// Logs the error.
    /// </summary>
    /// <param name="ex">The ex.</param>
    /// <param name="msg">The MSG.</param>
    public static void LogError(Exception ex, string msg)
    {
      Instance.LogError(ex, msg);
    }

    /// <summary>
    /// Logs the error.
    /// </summary>
    /// <param name="ex">The ex.</param>
    public static void LogError(Exception ex)
    {
      Instance.LogError(ex);
    }

    public static void LogError(Exception ex, IDictionary<object, object> properties, string message)
    {
      Instance.LogError(ex, properties, message);
    }

    /// <summary>
    /// Logs the error.
    /// </summary>
    /// <param name="fmt">The FMT.</param>
    /// <param name="args">The args.</param>
    public static void LogError(string fmt, params object[] args)
    {
      Instance.LogError(fmt, args);
    }

    /// <summary>
    /// Logs the error.
    /// </summary>
    /// <param name="ex">The ex.</param>
    /// <param name="fmt">The FMT.</param>
    /// <param name="args">The args.</param>
    public static void LogError(Exception ex, string fmt, params object[] args)
    {
      Instance.LogError(ex, fmt, args);
    }

    //===========================================================================

    /// <summary>
    /// Logs the event.
    /// </summary>
    /// <param name="msg">The MSG.</param>
    public static void LogEvent(string msg)
    {
      Instance.LogEvent(msg);
    }

    public static void LogEvent(IDictionary<object, object> properties, string message)
    {
      Instance.LogEvent(properties, message);
    }

    /// <summary>
    /// Logs the event.
    /// </summary>
    /// <param name="fmt">The FMT.</param>
    /// <param name="args">The args.</param>
    public static void LogEvent(string fmt, params object[] args)
    {
      Instance.LogEvent(fmt, args);
    }

    //===========================================================================

    /// <summary>
    /// Logs the test.
    /// </summary>
    /// <param name="msg">The MSG.</param>
    public static void LogTest(string msg)
    {
      // A null args array is passed explicitly, so the message string is handed on as a format
      // with no arguments.
      Instance.LogTest(msg, null);
    }

    public static void LogTest(IDictionary<object, object> properties, string message)
    {
      Instance.LogTest(properties, message);
    }

    /// <summary>
    /// Logs the test.
    /// </summary>
    /// <param name="fmt">The FMT.</param>
    /// <param name="args">The args.</param>
    public static void LogTest(string fmt, params object[] args)
    {
      Instance.LogTest(fmt, args);
    }

    //===========================================================================
    
    /// <summary>
    /// Logs the VI.
    /// </summary>
    /// <param name="msg">The MSG.</param>
    public static void LogVI(string msg)
    {
      Instance.LogVI(msg);
    }

    /// <summary>
    /// Logs the VI.
    /// </summary>
    /// <param name="fmt">The FMT.</param>
    /// <param name="args">The args.</param>
    public static void LogVI(string fmt, params object[] args)
    {
      Instance.LogVI(fmt, args);
    }

    public static void LogVI(IDictionary<object, object> properties, string message)
    {
      Instance.LogVI(properties, message);
    }

    //===========================================================================

    /// <summary>
    /// Logs the trace information.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="args">The args.</param>
    public static void LogTrace(string message, params object[] args)
    {
      Instance.LogTrace(message, args);
    }

    public static void LogTrace(IDictionary<object, object> properties, string message, params object[] args)
    {
      Instance.LogTrace(properties, message, args);
    }
 
    //===========================================================================
    /// <summary>
    /// Flushes the logs.
    /// It is necessary for the logger on each process / module to call FlushLogs()
    /// when the process is exiting, i.s., before returning from main().
    /// </summary>
    public static void FlushLogs()
    {
      // Must run before the process exits, or entries still buffered by the logger can be lost.
      Instance.FlushLogs();
    }

    //===========================================================================
    //===========================================================================

    /// <summary>
    /// Logs the information.
    /// </summary>
    /// <param name="fmt">The FMT.</param>
    /// <param name="args">The args.</param>
    public static void LogInformation(string fmt, params object[] args)
    {
      // Kept as an alias so callers using the ModuleLogger-style name reach the Info level.
      LogInfo(fmt, args);
    }

    /// <summary>
    /// Generic function to record the log message.
    /// </summary>
    /// <param name="level">Log level  - info, debug, etc</param>
    /// <param name="ex">Exception information</param>
    /// <param name="fmt"> The log message</param>
    /// <param name="properties">The Additional Entries to be logged attachet to the message</param>
    public static void LogMessage(FilterLevels level, Exception ex, string fmt, IDictionary<object, object> properties = null)
    {
      Instance.LogMessage(level, ex, fmt, properties);
    }

    /// <summary>
    /// Logs the message.
    /// </summary>
    /// <param name="msg">The message.</param>
    private static void OnLogMessage(LogMessage msg)
    {
      // Framework messages are flattened into a three-line text, for example "ID: 7\r\nSource:
      // X\r\nMessage: ..."; the original args are still applied to the whole string, so braces in
      // the Id or Source count as format placeholders.
      var logMessage = "ID: " + msg.Id + "\r\n" +
                       "Source: " + msg.Source + "\r\n" +
                       "Message: " + msg.Msg;

      // Message types other than the five below are dropped without logging anything.
      switch (msg.LogMessageType)
      {
        case LogMessageType.Error:
          // Only errors carry the exception along; warnings and lower levels lose any attached
          // exception.
          LogError(msg.Exception, logMessage, msg.Args);
          break;

        case LogMessageType.Warning:
          LogWarning(logMessage, msg.Args);
          break;

        case LogMessageType.Information:
          LogInfo(logMessage, msg.Args);
          break;

        case LogMessageType.Debug:
          LogDebug(logMessage, msg.Args);
          break;
        case LogMessageType.Trace:
          LogTrace(logMessage, msg.Args);
          break;
      }
    }

    #endregion // Logging Methods

    #region ReloadConfiguration method

    //=======================================================================================================
    //=======================================================================================================

    /// <summary>
    /// Reload logger setting from config file
    /// </summary>
    public static void ReloadConfiguration()
    {
      // Rereads the logging settings from the config file without restarting the process.
      Instance.ReloadConfiguration();
    }
    #endregion
  }
}
