using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Brimerel.QUASANIX.Common.SignalProcessing;
using Brimerel.QUASANIX.PRMBuilder.SurveyResultsImporter;
using Xunit;

namespace QUASANIX.Tests.SurveyResultsImporter
{
    /// <summary>
    /// 014 survey results importer, through the classes its window joins. The window, its
    /// ProgressDisplay and the dispatcher that feeds its log need WPF's native parts, which do not
    /// run here: the Importer is made without a display or a log collection.
    /// </summary>
    [Collection("User settings")]
    public class SurveyResultsImporterTests : IDisposable
    {
        private readonly string _dir = Directory.CreateTempSubdirectory("sri").FullName;

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private string MakeFile(string name)
        {
            var path = Path.Combine(_dir, name);
            File.WriteAllText(path, name);
            return path;
        }

        private static Importer MakeImporter()
        {
            return new Importer(null, null, new UIParameter<bool>());
        }

        [Fact]
        public void ValidateArguments_RejectsAMissingInputFile()
        {
            var args = new SkylineRunnerArgs();
            args.FASTAFile.SetPath(MakeFile("proteins.fasta"));
            args.PDResultFile.SetPath(Path.Combine(_dir, "missing.pdResult"));

            var error = Assert.Throws<ArgumentException>(() => MakeImporter().ValidateArguments(args));
            Assert.Contains("missing.pdResult", error.Message);
        }

        [Fact]
        public void SetAbsolutePaths_MakesTheOutputAnAbsoluteSkyFile()
        {
            var args = new SkylineRunnerArgs();
            args.SkylineOutputPath.Value = Path.Combine("out", "run.txt");
            args.FASTAFile.SetPath("proteins.fasta");

            MakeImporter().SetAbsolutePaths(ref args);

            Assert.Equal(Path.GetFullPath(Path.Combine("out", "run.sky")), args.SkylineOutputPath.Value);
            Assert.Equal(Path.GetFullPath("proteins.fasta"), args.FASTAFile.FullPath);
        }

        /// <summary>
        /// Every bundled scheme maps to its shipped scheme file; the setting's int is the combo index.
        /// </summary>
        [Fact]
        public void GetPathForDIAScheme_GivesTheShippedFileOfEachBundledScheme()
        {
            var manager = new DIASchemeManager();
            foreach (var scheme in Enum.GetValues<DIAScheme>().Where(x => x != DIAScheme.AddFromFile))
            {
                int width = (int)scheme + 1;
                manager.DIAUISchemes.Value = (int)scheme;
                Assert.Equal(width + " Th (Optimized m/z Locations)", manager.DIAUISchemes.MyEnumArray.GetValue((int)scheme));

                var path = manager.GetPathForDIAScheme();

                Assert.Equal(Path.Combine(AppContext.BaseDirectory, "Resources", $"dia_gpf_{width}th.raw"), path);
                Assert.True(File.Exists(path), path);
                Assert.True(manager.IsSchemeConfigured());
            }
        }

        [Fact]
        public void CustomScheme_CountsOnlyWhileItsFileIsChosenAndIsNotKeptAtStart()
        {
            var manager = new DIASchemeManager();
            manager.DIAUISchemes.Value = (int)DIAScheme.AddFromFile;
            Assert.False(manager.IsSchemeConfigured());
            manager.CustomScheme.SetPath(MakeFile("custom.raw"));
            Assert.True(manager.IsSchemeConfigured());

            // Taking a bundled scheme forgets the custom file.
            manager.DIAUISchemes.Value = (int)DIAScheme.Isolation4Th;
            manager.GetPathForDIAScheme();
            manager.DIAUISchemes.Value = (int)DIAScheme.AddFromFile;
            Assert.False(manager.IsSchemeConfigured());

            // A saved "Add..." choice starts as the 1 Th scheme, since the custom path is not saved.
            Assert.Equal((int)DIAScheme.Isolation1Th, new DIASchemeManager().DIAUISchemes.Value);
        }

        /// <summary>
        /// The import, as the window's Import button starts it: Execute (the worker's body) writes the
        /// two batches of Skyline commands built from the inputs, runs them with the bundled runner
        /// through SkylineCommandLine, and the .sky holds the imported inputs. It runs on a
        /// comma-decimal system, where the numeric arguments must still carry a point. The Importer
        /// gets no ProgressDisplay (not creatable here) and no log collection: the window's collection
        /// is fed through Application.Current, which does not run here, so the lines are read from
        /// the log file that Execute names in that case.
        /// </summary>
        [Fact]
        public void Import_RunsBothBatchesAndMakesTheSkyFile()
        {
            var fasta = MakeFile("proteins.fasta");
            var search = MakeFile("survey.pdResult");
            var raw_files = new List<string> { MakeFile("a.raw"), MakeFile("b.raw") };
            var args = new SkylineRunnerArgs { RawFileNames = raw_files };
            args.FASTAFile.SetPath(fasta);
            args.PDResultFile.SetPath(search);
            args.SkylineOutputPath.Value = Path.Combine(_dir, "survey.sky");
            var schemes = new DIASchemeManager();
            schemes.DIAUISchemes.Value = (int)DIAScheme.Isolation4Th;
            args.DIASchemeFileName = schemes.GetPathForDIAScheme();
            CommaDecimal.Run(() => MakeImporter().Execute(args));

            var sky = args.SkylineOutputPath.Value;
            var batches = File.ReadAllLines(Path.Combine(_dir, "survey_bat.txt"));
            Assert.Equal(2, batches.Length);
            Assert.StartsWith($"--new=\"{sky}\" --overwrite --tran-precursor-ion-charges=2,3 ", batches[0]);
            foreach (var argument in new[] { $"--full-scan-isolation-scheme=\"{args.DIASchemeFileName}\"", "--full-scan-product-res=0.5",
                "--full-scan-rt-filter-tolerance=0.35", "--instrument-method-mz-tolerance=0.0001", "--import-search-cutoff-score=0.01",
                $"--import-fasta=\"{fasta}\"", $"--import-search-file=\"{search}\"" })
                Assert.Contains(" " + argument + " ", batches[0]);
            Assert.EndsWith(" --save", batches[0]);
            Assert.Equal($"--in=\"{sky}\" --out=\"{sky}\" --import-replicate-name=\"Chrom_Lib_Replicate\" --import-append " +
                $"--import-file=\"{raw_files[0]}\" --import-file=\"{raw_files[1]}\" --save", batches[1]);
            Assert.Equal(new[] { "Running: " + batches[0], "Document saved to " + sky, "Running: " + batches[1], "Document saved to " + sky },
                File.ReadAllLines(Path.Combine(_dir, "survey_log.txt")));
            Assert.Equal(new[] { fasta, search, raw_files[0], raw_files[1] },
                XElement.Load(sky).Elements("input").Select(x => (string)x.Attribute("path")));
        }
    }
}
