using System;
using System.IO;
using System.Text;
using Brimerel.QUASANIX.Common.Log;

namespace Brimerel.QUASANIX.Glutamate.Core
{
  /// <summary>
  /// Writes a search log. If the file cannot be opened, every later write is silently skipped
  /// rather than throwing.
  /// </summary>
  public class LogFile
  {
    private StreamWriter _searchLogFileStream = null;

    /// <summary>
    /// Constructor to set log file and starting stream
    /// </summary>
    public LogFile(string filePath)
    {
      try
      {
        _searchLogFileStream = new StreamWriter(filePath, false, Encoding.UTF8, bufferSize: 65536);
        // AutoFlush pushes each line out as it is written, so lines are not left in the 64 KB
        // buffer if CleanLogFile is never called.
        _searchLogFileStream.AutoFlush = true;
      }
      catch (Exception e)
      {
        Logger.LogError("Unable to generate log file: {0}", e.Message);
        _searchLogFileStream = null;
      }
    }

    /// <summary>
    /// Write a formatted line to the log file
    /// </summary>
    /// <param name="fmt"></param>
    /// <param name="arg"></param>
    public void WriteLogFile(string fmt, params object[] arg)
    {
      if (_searchLogFileStream == null) return;
      _searchLogFileStream.WriteLine(fmt, arg);
    }

    /// <summary>
    /// Flush and close the open stream used to write info to the log file
    /// </summary>
    public void CleanLogFile()
    {
      if (_searchLogFileStream != null)
      {
        Logger.LogInfo("Ending search stream");
        _searchLogFileStream.Flush();
        _searchLogFileStream.Close();
        // Nulling the field turns repeated CleanLogFile calls and later writes into no-ops.
        _searchLogFileStream = null;
      }
    }
  }
}
