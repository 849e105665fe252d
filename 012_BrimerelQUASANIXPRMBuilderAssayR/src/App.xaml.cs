/*
 * Opens the main window first; only when command-line arguments are given does it parse them,
 * confirm both files exist and hand the report path, Skyline connection and Skyline path to the
 * window.
 */
using System;
using System.Windows;
using System.IO;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public partial class App : Application
    {
        void Application_Startup(object sender, StartupEventArgs e)
        {
            MainWindow window = new MainWindow();
            window.Show();

            if (e.Args.Length > 0)
            {
                ParseSkylineArgs parser = new ParseSkylineArgs();

                SkylineCmdArgs args = parser.Parse(e.Args);

                // A missing report or Skyline file shows a message and returns early, leaving the
                // window open with nothing loaded.
                if (!File.Exists(args.ReportPath))
                {
                    MessageBox.Show(string.Format("Report document {0} doesn't exist", args.ReportPath));
                    return;
                }

                if (!File.Exists(args.SkylinePath))
                {
                    MessageBox.Show(String.Format("Skyline document {0} doesn't exist", args.SkylinePath));
                    return;
                }

                window.LoadReportExternally(args.ReportPath, args.SkylineConnection, args.SkylinePath);
            }
        }
    }
}
