using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Brimerel.QUASANIX.Common.Log.DiskCleanerUtil
{
  /// <summary>
  /// This class is used to clean log files
  /// </summary>
  public class DiskCleaner : IDiskCleaner
  {
    /// <summary>
    /// Lock guarding the monitored directories.
    /// </summary>
    protected object directoriesLock = new object();

    /// <summary>
    /// Initializes a new instance of the <see cref="DiskCleaner"/> class.
    /// </summary>
    public DiskCleaner()
    {
    }

    /// <summary>
    /// Add a file pattern by which to search for files to delete
    /// </summary>
    /// <param name="searchPattern">the search (wildcard) pattern</param>
    /// <param name="directoryName">the target directory</param>
    public void AddFileSearchPattern(string searchPattern, string directoryName)
    {
      // Null pattern or directory is ignored silently rather than throwing, so registration never
      // fails on bad input.
      if (searchPattern == null || directoryName == null)
        return;

      lock (directoriesLock)
      {
        // The first pattern for a directory creates its entry with the default size limit; further
        // patterns add to the same entry.
        if (!directories.ContainsKey(directoryName))
        {
          directories.Add(directoryName, new DiskCleanerDirInfo());
        }
        directories[directoryName].SearchPatterns.Add(searchPattern);
      }
    }

    /// <summary>
    /// returns the disk usage in bytes for all registered monitored directories.
    /// </summary>
    /// <returns>long</returns>
    public long GetDiskUsage()
    {
      long diskUsage = 0L;
      // The lock is held across all directories, so usage is summed from one consistent set of
      // registrations.
      lock (directoriesLock)
      {
        foreach (var directoryName in directories)
        {
          // Recursive lock acquisition is fine here because C# monitors are reentrant on the same
          // thread.
          diskUsage += GetDiskUsage(directoryName.Key);
        }
      }
      return diskUsage;
    }

    /// <summary>
    /// Returns the disk usage in bytes from a single directory.
    /// </summary>
    /// <param name="directoryName">The full path of the director.</param>
    /// <returns>long</returns>
    public long GetDiskUsage(string directoryName)
    {
      try
      {
        lock (directoriesLock)
        {
          // An unregistered directory counts as zero usage, not as an error.
          if (!directories.ContainsKey(directoryName)) return 0L;
          var info = directories[directoryName];
          return info.GetDiskUsage(directoryName);
        }
      }
      catch (Exception ex)
      {
        Logger.LogError(ex, string.Empty);
        return 0L;
      }
    }

    /// <summary>
    /// Set the maximum size of a folder for monitoring
    /// </summary>
    /// <param name="directoryName">the target directory</param>
    /// <param name="maxSize">the maximum size in bytes - must be greater then 500</param>
    public void SetMaxUsageSize(string directoryName, long maxSize)
    {
      // Limits below 500 bytes throw; a directory that is not registered is then ignored, so the
      // limit must be set after adding a pattern.
      if (maxSize < 500L) throw new Exception("Max Size must be greater then 500 (illegal value: " + maxSize + ")");
      lock (directoriesLock)
      {
        if (directories.ContainsKey(directoryName))
        {
          directories[directoryName].MaxDiskSize = maxSize;
        }
      }
    }

    /// <summary>
    /// Cleans all registered directories.
    /// </summary>
    public void CleanDisk()
    {
      lock (directoriesLock)
      {
        foreach (var directoryName in directories)
        {
          // Each directory is cleaned while the lock is held, so registration calls wait until
          // cleaning finishes.
          CleanDisk(directoryName.Key);
        }
      }
    }

    /// <summary>
    /// Deletes old files from the target directory to conform to the restriction of maximum folder size
    /// </summary>
    /// <param name="directoryName">the target directory</param>
    /// This function should be called periodically
    public void CleanDisk(string directoryName)
    {
      try
      {
        lock (directoriesLock)
        {
          if (!directories.ContainsKey(directoryName)) return;
          var info = directories[directoryName];
          info.CleanDisk(directoryName);
        }
      }
      catch (Exception ex)
      {
        // Errors are logged and swallowed so a periodic cleaning caller keeps running.
        Logger.LogError(ex, string.Empty);
      }
    }

    private Dictionary<string, DiskCleanerDirInfo> directories = new Dictionary<string, DiskCleanerDirInfo>();
  }

  /// <summary>
  /// This class is used to clean log files
  /// </summary>
  internal class DiskCleanerDirInfo
  {
    /// <summary>
    /// List of file patterns to be searched and removed.
    /// For example: 
    /// SearchPatterns.Add("*.log");
    /// SearchPatterns.Add("C:\\Logs\\*.txt");
    /// SearchPatterns.Add("My.txt");
    /// </summary>
    public List<string> SearchPatterns = new List<string>();
    
    /// <summary>
    ///  Directory maximum usage size is bytes
    /// </summary>
    public long MaxDiskSize = 500000L;

    /// <summary>
    /// Deletes the oldest matching files until usage drops to the limit. For example, with a
    /// 500000-byte limit and 700000 bytes used, files are removed from oldest until usage is 500000
    /// or less.
    /// </summary>
    public void CleanDisk(string directoryName)
    {
      var di = new DirectoryInfo(directoryName);
      if (di == null || !di.Exists) return;
      long usage = GetDiskUsage(di);
      if (usage > MaxDiskSize)
      {
        var fiList = GetOldestFilesFirst(di);
        int index = 0;
        // The newest matching file is never deleted because the loop stops at Count - 1, so usage
        // can stay above the limit when one file alone exceeds it.
        while (usage > MaxDiskSize && index < fiList.Count - 1)
        {
          try
          {
            // The size is read before deleting; a failed delete skips the subtraction, so usage
            // only falls for files actually removed.
            long size = fiList[index].Length;
            fiList[index].Delete();
            usage -= size;
          }
          catch (Exception)
          {
            // ignore and try next
          }
          ++index;
        }
      }
    }

    public long GetDiskUsage(string directoryName)
    {
      var di = new DirectoryInfo(directoryName);
      return GetDiskUsage(di);
    }

    private long GetDiskUsage(DirectoryInfo di)
    {
      if (di == null || !di.Exists) return 0L;
      long size = 0L;
      foreach (var searchPattern in SearchPatterns)
      {
        // A file that matches two patterns is counted twice, so overlapping patterns inflate the
        // usage.
        size += getFileUsage(di, searchPattern);
      }
      return size;
    }

    private List<FileInfo> GetOldestFilesFirst(DirectoryInfo di)
    {
      var fiList = new List<FileInfo>();
      FileInfo[] fis;
      foreach (var searchPattern in SearchPatterns)
      {
        fis = di.GetFiles(searchPattern);
        if (fis != null && fis.Length > 0)
        {
          fiList.AddRange(fis);
        }
      }
      // Sorted by creation time, not by last write time, so a file rotated in place still counts
      // by its first creation.
      var sortedFiList = fiList.OrderBy(x => x.CreationTime).ToList();
      return sortedFiList;
    }

    /// <summary>
    /// Returns the size of all the files in the specified directory using the search pattern
    /// </summary>
    /// <param name="di"></param>
    /// <param name="searchPattern"></param>
    /// <returns>long</returns>
    public static long getFileUsage(DirectoryInfo di, string searchPattern)
    {
      long size = 0L;
      // Only the top directory is searched; files in subdirectories are neither counted nor
      // deleted.
      var fis = di.GetFiles(searchPattern);
      foreach (var fi in fis)
      {
        size += fi.Length;
      }
      return size;
    }
  }
}
