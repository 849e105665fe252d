/*
 * Runs the alignment console program's verbs end to end through CommandLine.ParseAndRun in a
 * temporary folder, on run files written by RunFiles. Each test checks the exit code and loads the
 * files left behind with ControlDataAndParams, IntrafractionShiftSet and MetricUtilities. The
 * shift tests write a second run 12 s later and accept a settled shift estimate between -15 and
 * -9. CheckArguments is also called directly to check its defaults and its refusal of bad option
 * values.
 */
using System;
using System.IO;
using System.Linq;
using Brimerel.QUASANIX.Glutamate;
using RetentionTimeAlignment;
using RTAlignConsoleApp;
using Xunit;

namespace QUASANIX.Tests.Alignment
{
    /// <summary>
    /// 003's verbs, each run through CommandLine.ParseAndRun (the body of Main) on runs written in
    /// the raw-file stand-in's format; what they write is read back through 002's own readers.
    /// </summary>
    public class RTAlignConsoleAppTests
    {
        /// <summary>
        /// Returns the exit code: 0 for success, and 1 for a failed run, as FailedRuns_ExitWithOne
        /// shows.
        /// </summary>
        static int Run(params string[] args) => RTAlignConsoleApp.CommandLine.ParseAndRun(args);

        /// <summary>Median shift estimate of the second half of a simulation (after it settles).</summary>
        static double SettledShift(string metrics_file)
        {
            var shifts = MetricUtilities.Load(metrics_file).Select(m => (double)m.ShiftEstimateSec).ToArray();
            // With 10 estimates, Skip(5) leaves five, which are sorted, and ElementAt((10 - 5) / 2
            // = 2) takes the middle one; with 9, Skip(4) also leaves five and index 2. An empty
            // file makes ElementAt throw.
            return shifts.Skip(shifts.Length / 2).OrderBy(x => x).ElementAt((shifts.Length - shifts.Length / 2) / 2);
        }

        [Fact]
        public void Raw_BuildsAControlFileOfTheMS1AndDIAScans()
        {
            using var dir = new TempFolder();
            // RunFiles.Write returns the path it wrote, and the raw verb puts runA.rtbin next to
            // it.
            Assert.Equal(0, Run("raw", "-f", RunFiles.Write(dir["runA.raw"])));

            var control = new ControlDataAndParams(dir["runA.rtbin"]);
            // The run written with default arguments holds one MS1 scan type and two MS2 windows,
            // at precursors 450 and 470.
            Assert.Equal(new[] { MSOrderType.MS1, MSOrderType.MS2, MSOrderType.MS2 }, control.Data.Select(d => d.ScanDef.MSOrder).OrderBy(o => o));
            Assert.Equal(new[] { 450f, 470f }, control.Data.Where(d => d.ScanDef.MSOrder == MSOrderType.MS2).Select(d => d.ScanDef.PrecursorMz).OrderBy(m => m));
            // The scan filter text is stored and read back.
            Assert.Contains(control.Data, d => d.ScanDef.ScanFilter == RunFiles.DIAFilter(450, 20));
            Assert.All(control.Data, d => Assert.Equal(256, d.NumMZRows));   // Haar level 9 keeps 2^8 values
            Assert.True(control.Params.DeltaTimeSec > 0);                    // the period found from the data
            Assert.True(control.ValidationParams.WidthThresholdSec < 1e6f);  // thresholds from the autocorrelation
            // Building a control file also writes an align_auto metrics file under
            // AlignmentMetrics beside the run.
            Assert.True(File.Exists(dir["AlignmentMetrics/align_auto_runA.metrics"]));
        }

        [Fact]
        public void RawWithOtherFiles_EstimatesTheShiftOfTheOtherRun()
        {
            using var dir = new TempFolder();
            var a = RunFiles.Write(dir["runA.raw"]);
            var b = RunFiles.Write(dir["runB.raw"], shift_sec: 12);

            // -o names the run to align against the control built from -f, with period 2.
            Assert.Equal(0, Run("raw", "-f", a, "-o", b, "-p", "2"));

            // The metrics file is named after the other run; a run written 12 s late settles near
            // -12.
            Assert.InRange(SettledShift(dir["AlignmentMetrics/align_corr_runB.metrics"]), -15, -9);
        }

        [Fact]
        public void RawCombined_WritesAShiftSetRelativeToTheFirstRun()
        {
            using var dir = new TempFolder();
            var a = RunFiles.Write(dir["runA.raw"]);
            var b = RunFiles.Write(dir["runB.raw"], shift_sec: 12);

            // Two runs joined by ";" with -c 1 are processed together instead of as control and
            // other.
            Assert.Equal(0, Run("raw", "-f", a + ";" + b, "-c", "1", "-p", "2"));

            // The shift set is named after the first run, and that run's entry is all zeros.
            var shift_set = new IntrafractionShiftSet(dir["runA.shiftset"]);
            Assert.Equal(2, shift_set.Data.Count);
            Assert.Contains(shift_set.Data, d => d.ShiftSec.All(s => s == 0));
            var other = shift_set.Data.Single(d => d.ShiftSec.Any(s => s != 0));
            // The other run's shift, read through GetShiftForRTSec, lies in the same range as in
            // the simulations.
            Assert.InRange(other.GetShiftForRTSec(150, 30), -15, -9);
            // Combined processing also leaves a control file for the second run.
            Assert.True(File.Exists(dir["runB.rtbin"]));
        }

        [Fact]
        public void Dir_BuildsAControlFileForEachRawFileOfTheFolder()
        {
            using var dir = new TempFolder();
            RunFiles.Write(dir["runA.raw"]);
            RunFiles.Write(dir["runB.raw"], shift_sec: 5);

            // Every raw file in the folder gets its own control file, each taking the period given
            // with -p.
            Assert.Equal(0, Run("dir", "-f", dir.Path, "-p", "3"));

            foreach (var name in new[] { "runA.rtbin", "runB.rtbin" })
                Assert.Equal(3f, new ControlDataAndParams(dir[name]).Params.DeltaTimeSec);
        }

        [Fact]
        public void Input_TakesRunsAndOptionLinesFromTheListFile()
        {
            using var dir = new TempFolder();
            Directory.CreateDirectory(dir["QC-run"]);
            var a = RunFiles.Write(dir["QC-run/runA.raw"]);
            var b = RunFiles.Write(dir["QC-run/runB.raw"], shift_sec: 12);
            // A blank line, "-r" inside a trailing comment and a path holding "-r" are all read as
            // what they are.
            File.WriteAllLines(dir["list.txt"], new[] { a, "", "-p 2   // period; -r is no filter here", "-o " + b });

            // The list's option lines apply as command-line options would, and the outputs land
            // next to the runs inside QC-run.
            Assert.Equal(0, Run("input", "-f", dir["list.txt"]));

            Assert.Equal(2f, new ControlDataAndParams(dir["QC-run/runA.rtbin"]).Params.DeltaTimeSec);
            Assert.InRange(SettledShift(dir["QC-run/AlignmentMetrics/align_corr_runB.metrics"]), -15, -9);
        }

        [Fact]
        public void Opt_RanksTheScansAndWritesTheSelectedSet()
        {
            using var dir = new TempFolder();
            Assert.Equal(0, Run("raw", "-f", RunFiles.Write(dir["runA.raw"]), "-p", "3"));

            Assert.Equal(0, Run("opt", "-f", dir["runA.rtbin"]));

            // One line more than the three scan definitions of the control file.
            Assert.Equal(1 + 3, File.ReadAllLines(dir["runA.importance"]).Length);
            var selected = new ControlDataAndParams(dir["runA_selected.rtbin"]);
            // The selection keeps between one and all three scan definitions and carries
            // validation parameters.
            Assert.InRange(selected.Data.Count, 1, 3);
            Assert.NotNull(selected.ValidationParams);
        }

        [Fact]
        public void Convert_CombinesDIAWindowsIntoAnOutputPathWithAFolder()
        {
            using var dir = new TempFolder();
            var raw = RunFiles.Write(dir["RUN.RAW"], windows: new[] { 450.3, 470.3, 490.3, 510.3 });
            Directory.CreateDirectory(dir["out"]);

            // -w 40 sets the width of the combined windows.
            Assert.Equal(0, Run("convert", "-i", raw, "-o", dir["out/conv.rtbin"], "-w", "40", "-r", "false", "-p", "3", "-a", "0"));

            var converted = new ControlDataAndParams(dir["out/conv.rtbin"]);
            // The expected precursors are the means of paired windows: (450.3 + 470.3) / 2 = 460.3
            // and (490.3 + 510.3) / 2 = 500.3.
            var ms2 = converted.Data.Where(d => d.ScanDef.MSOrder == MSOrderType.MS2).ToList();
            // Four 20 m/z windows give two 40 m/z groups, their precursors not rounded.
            Assert.Equal(new[] { 460.3f, 500.3f }, ms2.Select(d => (float)Math.Round(d.ScanDef.PrecursorMz, 2)).OrderBy(m => m));
            Assert.All(ms2, d => Assert.Equal(40f, d.ScanDef.IsolationWidth));
            // Every converted scan, MS1 included, reports the Trap analyzer.
            Assert.All(converted.Data, d => Assert.Equal(MZAnalyzer.Trap, d.ScanDef.Analyzer));
        }

        /// <summary>The spectra are cut to the new mass range; the copied block stays inside it.</summary>
        [Fact]
        public void Convert_CutsTheSpectraToANewMassRange()
        {
            using var dir = new TempFolder();
            var raw = RunFiles.Write(dir["runA.raw"]);

            // -f and -l give the first and last mass of the new range.
            Assert.Equal(0, Run("convert", "-i", raw, "-o", dir["conv.rtbin"], "-f", "500", "-l", "800"));

            var converted = new ControlDataAndParams(dir["conv.rtbin"]);
            // Every scan, MS1 and MS2 alike, carries exactly the new limits.
            Assert.All(converted.Data, d => Assert.Equal((500f, 800f), (d.ScanDef.FirstMass, d.ScanDef.LastMass)));
        }

        [Fact]
        public void RTBinSimulate_AlignsOneControlFileAgainstAnother()
        {
            using var dir = new TempFolder();
            var a = RunFiles.Write(dir["runA.raw"]);
            var b = RunFiles.Write(dir["runB.raw"], shift_sec: 12);
            // Both control files are built first; rtbinsimulate then takes them as -c control and
            // -e other.
            Assert.Equal(0, Run("raw", "-f", a + ";" + b, "-p", "2"));

            Assert.Equal(0, Run("rtbinsimulate", "-c", dir["runA.rtbin"], "-e", dir["runB.rtbin"]));

            Assert.InRange(SettledShift(dir["AlignmentMetrics/align_corr_runB.metrics"]), -15, -9);
        }

        /// <summary>A control whose time axis starts 30 s late shows the same run 30 s earlier.</summary>
        [Fact]
        public void RTBinSimulate_CountsTheShiftFromTheControlsFirstTime()
        {
            using var dir = new TempFolder();
            Assert.Equal(0, Run("raw", "-f", RunFiles.Write(dir["runA.raw"]), "-p", "2"));
            var control = new ControlDataAndParams(dir["runA.rtbin"]);
            foreach (var d in control.Data)
                d.TimeAxisSec = d.TimeAxisSec.Select(t => t + 30).ToArray();
            control.SerializeToBinary(dir["late.rtbin"]);

            Assert.Equal(0, Run("rtbinsimulate", "-c", dir["late.rtbin"], "-e", dir["runA.rtbin"]));

            // The metrics are named after the -e file; the shift is positive here, unlike the
            // negative one of a run written later.
            Assert.InRange(SettledShift(dir["AlignmentMetrics/align_corr_runA.metrics"]), 27, 33);
        }

        [Fact]
        public void FailedRuns_ExitWithOne()
        {
            using var dir = new TempFolder();
            var a = RunFiles.Write(dir["runA.raw"]);
            // A text file that is not a run makes each processing mode below fail with exit code
            // 1.
            File.WriteAllText(dir["bad.raw"], "not a run\n");

            Assert.Equal(1, Run("raw", "-f", dir["bad.raw"]));              // control file
            Assert.Equal(1, Run("raw", "-f", a, "-o", dir["bad.raw"], "-p", "3")); // simulation
            Assert.Equal(1, Run("raw", "-f", a + ";" + dir["bad.raw"], "-c", "1", "-p", "3")); // combined
        }

        [Fact]
        public void ControlFile_IsExtractedAgainWhenTheMinimumIsolationWidthChanges()
        {
            using var dir = new TempFolder();
            var raw = RunFiles.Write(dir["runA.raw"]);
            Assert.Equal(0, Run("raw", "-f", raw, "-p", "3"));
            // With no minimum width set, the default run gives three scan definitions.
            Assert.Equal(3, new ControlDataAndParams(dir["runA.rtbin"]).Data.Count);

            // -m 25 leaves out the 20 m/z windows, so the cached file may not be reused, whether the
            // period is given or (period 0) taken from the file.
            Assert.Equal(0, Run("raw", "-f", raw, "-p", "3", "-m", "25"));
            Assert.Equal(MSOrderType.MS1, new ControlDataAndParams(dir["runA.rtbin"]).Data.Single().ScanDef.MSOrder);
            // Without -p and -m, the file is extracted again and holds all three scan definitions.
            Assert.Equal(0, Run("raw", "-f", raw));
            Assert.Equal(3, new ControlDataAndParams(dir["runA.rtbin"]).Data.Count);
        }

        [Fact]
        public void CheckArguments_FillsDefaultsAndRejectsBadOptions()
        {
            using var dir = new TempFolder();
            var upper = RunFiles.Write(dir["run.RAW"]);
            var lower = RunFiles.Write(dir["other.raw"]);
            File.WriteAllText(dir["control.rtbin"], "");
            File.WriteAllText(dir["list.txt"], "");
            int[] none = new int[0];
            // Wraps CheckArguments with valid defaults, so each call below changes one option;
            // empty arrays let CheckArguments fill in its own defaults.
            AlignmentOptions Check(string[] files = null, string[] others = null, double[] delta = null, int[] chunk = null, int[] level = null,
                                   int[] type = null, double[] period = null, int[] extraction = null, string[] filters = null,
                                   int[] subtract = null, double method_min = 60) =>
                RTAlignConsoleApp.CommandLine.CheckArguments(files ?? new[] { upper }, delta ?? new double[0], chunk ?? none, level ?? none, type ?? none,
                    period ?? new double[0], extraction ?? none, filters ?? new string[0], others ?? new string[0], subtract ?? none, none,
                    -1, -1, -1, 0, method_min);

            // Upper- and lower-case .raw count as one format; empty lists get their defaults.
            var options = Check(others: new[] { lower });
            // A list of other files selects simulation; without one, as in the Check() call below,
            // a control file is built.
            Assert.Equal(ProcessingType.PerformSimulation, options.ProcessingType);
            // Defaults given to empty option lists.
            Assert.Equal(new[] { 0.250125 }, options.DeltaMZ);
            Assert.Equal(new[] { 15 }, options.TestChunkSize);
            Assert.Equal(new[] { 9 }, options.HaarCompression);
            Assert.Equal(new[] { 0 }, options.HaarType);
            Assert.Equal(new[] { 1 }, options.ExtractionType);
            Assert.Equal(ProcessingType.CreateControlData, Check().ProcessingType);

            // A missing input and a list file given as the raw input both throw ArgumentException.
            Assert.Throws<ArgumentException>(() => Check(files: new[] { dir["missing.raw"] }));
            Assert.Throws<ArgumentException>(() => Check(files: new[] { dir["list.txt"] }));
            // A control file among the other files throws ApplicationException instead.
            Assert.Throws<ApplicationException>(() => Check(others: new[] { dir["control.rtbin"] }));
            // Refused values: delta 0, chunk 0, level -1, type 3, period -1, extraction 4 and
            // subtract -1.
            Assert.Throws<ArgumentException>(() => Check(delta: new[] { 0.0 }));
            Assert.Throws<ArgumentException>(() => Check(chunk: new[] { 0 }));
            Assert.Throws<ArgumentException>(() => Check(level: new[] { -1 }));
            Assert.Throws<ArgumentException>(() => Check(type: new[] { 3 }));
            Assert.Throws<ArgumentException>(() => Check(period: new[] { -1.0 }));
            Assert.Throws<ArgumentException>(() => Check(extraction: new[] { 4 }));
            // Extraction 1 refuses a filter list holding the MS1 filter, and extraction 2 refuses
            // an empty filter list.
            Assert.Throws<ArgumentException>(() => Check(extraction: new[] { 1 }, filters: new[] { RunFiles.MS1Filter }));
            Assert.Throws<ArgumentException>(() => Check(extraction: new[] { 2 }));
            Assert.Throws<ArgumentException>(() => Check(subtract: new[] { -1 }));
            // method_min 0 is refused; the wrapper passes 60 otherwise.
            Assert.Throws<ArgumentException>(() => Check(method_min: 0));
        }
    }
}
