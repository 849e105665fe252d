/*
 * Reads Skyline plugin arguments in order: a .csv report path, then the next single argument as
 * the connection, then a .sky path after that. Parsing throws ArgumentException when the arguments
 * run out before the connection or the .sky part. SkylineCmdArgs removes newlines from all three
 * values.
 */
using System;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public class SkylineCmdArgs
    {
        public string ReportPath { get; }

        public string SkylineConnection { get; }

        public string SkylinePath { get; }

        public SkylineCmdArgs(string reportPath, string skylineConnection, string skylinePath)
        {
            // Removes each Environment.NewLine anywhere in a value, not only at its end; every
            // argument must be non-null.
            ReportPath = reportPath.Replace(Environment.NewLine, string.Empty);
            SkylineConnection = skylineConnection.Replace(Environment.NewLine, string.Empty);
            SkylinePath = skylinePath.Replace(Environment.NewLine, string.Empty);
        }
    }

    public class ParseSkylineArgs
    {
        private readonly SkylinePluginArgs report_extract = new SkylinePluginArgs("\\.csv$");

        private readonly SkylinePluginArgs sky_extract = new SkylinePluginArgs("\\.sky$");

        public SkylineCmdArgs Parse(string[] args)
        {
            int ct_args = args.Length;
            SkylinePluginResult r = report_extract.ParseArgs(args, 0);
            // The connection is the argument just after the report's last index; for args "r.csv",
            // "conn", "x.sky" with LastIndex 0, the connection is "conn" and the .sky search
            // starts at index 2.
            int idx = r.LastIndex + 1;
            if (idx >= ct_args)
            {
                throw new ArgumentException($"Problem parsing args {report_extract.GetConcatArgs(args)}");
            }

            string skylineConnection = args[idx];
            int idx_conn = idx + 1;
            if (idx_conn >= ct_args)
            {
                throw new ArgumentException($"Problem parsing args {report_extract.GetConcatArgs(args)}");
            }

            SkylinePluginResult s = sky_extract.ParseArgs(args, idx_conn);

            return new SkylineCmdArgs(r.ParsedArgument, skylineConnection, s.ParsedArgument);
        }
    }
}
