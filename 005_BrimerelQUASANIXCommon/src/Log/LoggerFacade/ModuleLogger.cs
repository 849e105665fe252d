/*
 * Wraps the static Logger for one module. Each call formats its message and drops it if its level
 * is below FilterLevel. Otherwise it stamps the module name and process category into the
 * properties and forwards everything to Logger.LogMessage. The module and proc-category keys are
 * the ones ProcessCategoryRenderer reads when rendering.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Brimerel.QUASANIX.Common.Log.LogRender;
using Brimerel.QUASANIX.Common.Utils;

namespace Brimerel.QUASANIX.Common.Log.LoggerFacade
{
  /// <summary> Logger for Management modules</summary>
  public class ModuleLogger : ILogger
  {
    public string ModuleName { get; }
    private LoggerProcessCategeory ProcessCategory { get; }

    public ModuleLogger(string moduleName, LoggerProcessCategeory category, FilterLevels filterLevel = FilterLevels.All)
    {
      EnableExceptionStackTraceLogging = false;
      FilterLevel = filterLevel;
      ModuleName = moduleName;
      ProcessCategory = category;
    }


    public FilterLevels FilterLevel { get; set; }

    private string lastLogEntry = string.Empty;
    public string LastLogEntry
    {
      get { return lastLogEntry; }
    }

    public void LogFatal(int? errorId, Exception ex, string fmt, params object[] args)
    {
      // Formatting throws on null fmt or, when args are given, on braces in fmt that do not match
      // them, and errorId is not logged.
      LogEntry(FilterLevels.Fatal, ex, FormatMessage(fmt, args));
    }

    public void LogError(int? errorId, Exception ex, string fmt, params object[] args)
    {
      LogEntry(FilterLevels.Error, ex, FormatMessage(fmt, args));
    }

    public void LogWarning(int? errorId, Exception ex, string fmt, params object[] args)
    {
      LogEntry(FilterLevels.Warn, ex, FormatMessage(fmt, args));
    }

    public void LogInformation(string fmt, params object[] args)
    {
      LogEntry(FilterLevels.Info, null, FormatMessage(fmt, args));
    }

    /// <summary>
    /// Captures the caller's stack with file and line information and attaches it under the trace
    /// property at Trace level.
    /// </summary>
    public void LogStackTrace(string fmt, params object[] args)
    {
      var test = new StackTrace(true);
      LogEntry(FilterLevels.Trace, null, FormatMessage(fmt, args), new Dictionary<object, object>() { { "trace", test } });
    }

    public void LogDebug(string fmt, params object[] args)
    {
      LogEntry(FilterLevels.Debug, null, FormatMessage(fmt, args));
    }


    /// <summary>
    /// Passes message through without FormatMessage, unlike the other methods, so braces reach
    /// Logger as written.
    /// </summary>
    public void LogMessage(FilterLevels level, Exception ex, string message, IDictionary<object, object> properties = null)
    {
      LogEntry(level, ex, message, properties);
    }

    public bool EnableExceptionStackTraceLogging { get; set; }

    /// <summary>
    /// Writes module and proc-category into the caller's own dictionary, overwriting any values
    /// already there; a new dictionary is made only when none is passed.
    /// </summary>
    private void LogEntry(FilterLevels type, Exception ex, string format, IDictionary<object, object> properties = null)
    {
      if (!IsLevelEnabled(type))
      {
        // Do not log this level
        return;
      }
      if (properties == null)
      {
        properties = new Dictionary<object, object>();
      }
      properties["module"] = ModuleName;
      properties["proc-category"] = ProcessCategory;

      Logger.LogMessage(type, ex, format, properties);
    }

    /// <summary>
    /// When args is empty, a FormatException from stray braces or placeholders is caught and fmt is
    /// returned unchanged, so "load {0}" with no arguments logs literally; with arguments, the
    /// exception propagates.
    /// </summary>
    internal static string FormatMessage(string fmt, object[] args)
    {
      try
      {
        return string.Format(fmt, args);
      }
      catch (FormatException) when (args == null || args.Length == 0)
      {
        return fmt;
      }
    }

    private bool IsLevelEnabled(FilterLevels level)
    {
      int levelValue = (int)level;
      int filterLevel = (int)FilterLevel;

      // A level passes when its numeric value is at least FilterLevel's, so the ordering of the
      // FilterLevels values decides which levels are kept.
      return (levelValue >= filterLevel);
    }

  }
}
