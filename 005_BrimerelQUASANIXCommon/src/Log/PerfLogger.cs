/*
 * Times code sections only in development mode and writes "PERF: <section> took <elapsed>" to the
 * debug output. Use an instance in a using block: the constructor starts a stopwatch and Dispose
 * stops it and writes the line. The static Log writes a duration that was measured elsewhere.
 */
using System;
using System.Diagnostics;
using Brimerel.QUASANIX.Common.Encryption;

namespace Brimerel.QUASANIX.Common.Log
{
    public class PerfLogger : IDisposable
    {
        /// <summary>
        /// Read from DevelopmentConfig.DevMode on first use and then cached, so later changes to
        /// DevMode have no effect. Because the flag cannot change, Dispose touches stopwatch only
        /// when the constructor created it.
        /// </summary>
        private static bool? _logPerf;
        private static bool logPerf 
        {
            get
            {
                if (!_logPerf.HasValue) _logPerf = DevelopmentConfig.DevMode;
                return _logPerf.Value;
            }
        }

        private Stopwatch stopwatch;
        private string section;

        public PerfLogger(string section)
        {
            if (logPerf)
            {
                stopwatch = new Stopwatch();
                this.section = section;
                stopwatch.Start();
            }
        }

        public static void Log(string section, TimeSpan elapsed)
        {
            if (logPerf)
            {
                Debug.WriteLine($"PERF: {section} took {elapsed}");
            }
        }

        public void Dispose()
        {
            if (logPerf)
            {
                stopwatch.Stop();
                Debug.WriteLine($"PERF: {section} took {stopwatch.Elapsed}");
            }
        }
    }

}
