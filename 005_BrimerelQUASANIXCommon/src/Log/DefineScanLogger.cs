using System.Collections.Generic;
using System.IO;
using Brimerel.QUASANIX.Common.SystemData;
using Brimerel.QUASANIX.Common.Utils;

namespace Brimerel.QUASANIX.Common.Log
{
    /// <summary>
    /// Class to dump files with information about the Define Scan strategy
    /// </summary>
    public class DefineScanLogger
    {
        /// <summary>
        /// Dump a file with the Define Scan array sent to be saved on the instrument.
        /// </summary>
        /// <param name="scanEvt">Array of scan events</param>
        public static void LogDefineScan(List<ScanEvent> scanEvt)
        {
            // Only two generations are kept: the newest file and the one before it.
            string logPath = QUASANIXDirectory.GetLogDirectory();
            string filename = Path.Combine(logPath, "ScanEventNew.xml");
            string filenameOld = Path.Combine(logPath, "ScanEventOld.xml");

            // Make a copy of the previous one as a backup
            if (File.Exists(filename))
            {
                // The copy overwrites the previous backup, so the file from two saves ago is lost.
                File.Copy(filename, filenameOld, true);
            }

            // Save the current one as the latest Define Scan strategy
            ScanEvent.WriteToFile(filename, scanEvt);
        }

        /// <summary>
        /// Dump a file with the Define Scan array sent to be saved on the instrument, after modifications done locally by the system, 
        /// just before communicating with the instrument
        /// </summary>
        /// <param name="scanEvt">Array of scan events</param>
        public static void LogDefineScanSettingsChanged(List<ScanEvent> scanEvt)
        {
            // This file has no backup. Each call replaces the previous snapshot.
            string logPath = QUASANIXDirectory.GetLogDirectory();
            string filename = Path.Combine(logPath, "DefineScanSettingsChangedEvt.xml");
            ScanEvent.WriteToFile(filename, scanEvt);
        }
    }
}
