using System.IO;
using System.Threading;
using Brimerel.QUASANIX.Common.Log;
using Brimerel.QUASANIX.Common.Utils;

namespace Brimerel.QUASANIX.Common.HelpProvider
{
  /// <summary>
  /// Resolves the help file path once, when the type is first used.
  /// </summary>
  public static class  HelpMediator
  {
    public static AutoResetEvent HelpRequestProcessedEvent;
    static HelpMediator()
    {
      HelpRequestProcessedEvent = new AutoResetEvent(false);
      // Fixed when the type is first used; later changes to the system configuration do not update
      // HelpFile.
      HelpFile = FilePath;
    }

    /// <summary>
    /// Returns if HTML Help file is supported
    /// </summary>
    private static bool IsHtmlHelpFileSupported
    {
      get { return Config.SysInfo.Instance.IsThorium(); }
    }

    /// <summary>
    /// Gets the Help file path
    /// </summary>
    private static string FilePath
    {
      get
      {
        // Application exposes Help(.chm) and HTML Help files based upon SystemConfig attribute IsThoriuam
        return IsHtmlHelpFileSupported ? Path.Combine(QUASANIXDirectory.GetMethodHtmlHelpDirectory(),@"en-US\index.html") : $"{QUASANIXDirectory.GetMethodHelpFilePath(Config.SysInfo.Instance.ProductName)}.chm";
      }
    }

    /// <summary>
    /// Help file path
    /// </summary>
    public static string HelpFile { get; private set; }
  }
}
