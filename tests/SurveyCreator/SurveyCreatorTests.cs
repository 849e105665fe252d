using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Brimerel.QUASANIX.Common.SignalProcessing;
using Brimerel.QUASANIX.PRMBuilder.AssayRefinement;
using Brimerel.QUASANIX.PRMBuilder.SurveyCreator;
using Xunit;

namespace QUASANIX.Tests.SurveyCreator
{
    /// <summary>
    /// 001 survey creator, through the classes its window's handlers call. The window and its
    /// ProgressDisplay need WPF's native parts, which do not run here.
    /// </summary>
    [Collection("User settings")]
    public class SurveyCreatorTests
    {
        /// <summary>
        /// Compute the experiments, as the key-up and combo handlers do. Worked by hand: cycle =
        /// peak width / points per peak; a scan costs ms-per-Da(rate) * 1300 Da + 3.5 ms; scans per
        /// cycle = ceil(cycle / scan); scans needed = ceil(mass range / width); experiments =
        /// ceil(needed / per cycle).
        /// </summary>
        [Theory]
        [InlineData(400, 1000, 4, 20, 10, 1, 2.0, 2)]  // 23 ms: 87 a cycle; 150 needed
        public void UpdateVariableParams_GivesTheCycleTimeAndExperimentCount(
            double first, double last, double width, double peak_width_sec, double points, int scan_rate,
            double cycle_sec, int experiments)
        {
            var survey_params = new SurveyParams();
            survey_params.FirstMass.Value = first;
            survey_params.LastMass.Value = last;
            survey_params.IsolationWidth.Value = width;
            survey_params.LCPeakWidthSec.Value = peak_width_sec;
            survey_params.PointsPerPeak.Value = points;
            survey_params.ScanRate.Value = scan_rate;

            survey_params.UpdateVariableParams();

            Assert.Equal(cycle_sec, survey_params.CycleTimeSec.Value, 9);
            Assert.Equal(experiments, survey_params.NumExperiments.Value);
        }

        [Fact]
        public void UpdateVariableParams_KeepsTheLastValuesWhileAnInputIsZero()
        {
            var survey_params = new SurveyParams();
            survey_params.FirstMass.Value = 400;
            survey_params.LastMass.Value = 1000;
            survey_params.IsolationWidth.Value = 4;
            survey_params.LCPeakWidthSec.Value = 20;
            survey_params.PointsPerPeak.Value = 10;
            survey_params.ScanRate.Value = 1;
            survey_params.UpdateVariableParams();

            survey_params.PointsPerPeak.Value = 0;
            survey_params.IsolationWidth.Value = 0;
            survey_params.UpdateVariableParams();

            Assert.Equal(2.0, survey_params.CycleTimeSec.Value, 9);
            Assert.Equal(2, survey_params.NumExperiments.Value);
        }

        /// <summary>
        /// The scan-rate combo index gives both the scan time and the ScanRate node written into
        /// each method, in the combo's order 33, 67, 125, 200 kDa/s.
        /// </summary>
        [Fact]
        public void ScanRateIndex_GivesTheScanTimeAndTheMethodScanRate()
        {
            var labels = (string[])new SurveyParams().ScanRate.MyEnumArray;
            var msec_per_da = new[] { 0.030, 0.015, 0.008, 0.005 };
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal("ScanRate_" + labels[i], InstTimeUtils.ConvertScanRateEnumToXMLModName((InstTimeUtils.ScanRate)i));
                Assert.Equal(msec_per_da[i] * 1000 + 3.5, ScanRateUtils.ScanRangeToTime(i, 1000), 9);
            }
            Assert.Equal(new[] { "33", "67", "125", "200" }, labels);
            Assert.Throws<ApplicationException>(() => ScanRateUtils.ScanRangeToTime(4, 1000));
        }

        /// <summary>
        /// Create Methods, as the button's handler starts it: MethodCreation's worker writes one method
        /// per experiment through the method writer, from the shipped modification template and a
        /// template method made here, each with its own mass range. It runs on a comma-decimal
        /// system, where the values must still be written with a point. The object is made without
        /// its constructor, whose worker reports progress to the WPF ProgressDisplay (not creatable
        /// here); its reporter gets neither, and the worker method is called on this thread.
        /// </summary>
        [Fact]
        public void CreateMethods_WritesOneMethodPerExperimentWithItsMassRange()
        {
            var dir = Directory.CreateTempSubdirectory("sc").FullName;
            try
            {
                var template = Path.Combine(dir, "Survey.meth");
                File.WriteAllText(template, "<Method><GlobalMethodSettings><LCPeakWidth>30</LCPeakWidth></GlobalMethodSettings>" +
                    "<Experiment><MS1Scan><IsolationWindow>0</IsolationWindow></MS1Scan></Experiment>" +
                    "<Experiment><DIAScan><PrecursorFirstMass>350</PrecursorFirstMass></DIAScan></Experiment></Method>");
                var survey_params = new SurveyParams();
                survey_params.FirstMass.Value = 400;
                survey_params.LastMass.Value = 1000;
                survey_params.IsolationWidth.Value = 1;
                survey_params.LCPeakWidthSec.Value = 20.5;
                survey_params.PointsPerPeak.Value = 8;
                survey_params.ScanRate.Value = 3;
                survey_params.MethodTemplateName.SetPath(template);
                survey_params.UpdateVariableParams();  // 2.5625 s cycle, 10 ms a scan: 257 a cycle; 600 needed
                var method_creation = (MethodCreation)RuntimeHelpers.GetUninitializedObject(typeof(MethodCreation));
                SetField(method_creation, "_parameters", survey_params);
                SetField(method_creation, "_progress_reporter", new ProgressReporter());

                CommaDecimal.Run(() => typeof(MethodCreation).GetMethod("worker_DoWorkLoadReport", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(method_creation, new object[] { null, new DoWorkEventArgs(null) }));

                Assert.Equal(4, Directory.GetFiles(dir).Length);
                foreach (var (first, last) in new[] { ("400", "600"), ("600", "800"), ("800", "1000") })
                {
                    var method = XElement.Load(Path.Combine(dir, $"Survey_{first}to{last}.meth"));
                    Assert.Equal("20.50", (string)method.Element("GlobalMethodSettings").Element("LCPeakWidth"));
                    Assert.Equal("0", (string)method.Elements("Experiment").First().Element("MS1Scan").Element("IsolationWindow"));
                    var dia = method.Elements("Experiment").Last().Element("DIAScan");
                    Assert.Equal(first + ".0000", (string)dia.Element("PrecursorFirstMass"));
                    Assert.Equal(last + ".0000", (string)dia.Element("PrecursorLastMass"));
                    Assert.Equal("1.0000", (string)dia.Element("IsolationWindow"));
                    Assert.Equal("2.5625", (string)dia.Element("CycleTime"));
                    Assert.Equal("ScanRate_200", (string)dia.Element("ScanRate"));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The template box shows FullPath: picking a template must tell the box, as the export
        /// takes the new path.
        /// </summary>
        [Fact]
        public void PickingATemplate_NotifiesTheTemplateBoxOfTheNewPath()
        {
            var template = new SurveyParams().MethodTemplateName;
            var changed = new System.Collections.Generic.List<string>();
            template.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            template.SetPath("/data/Other.meth");

            Assert.Contains("FullPath", changed);
        }

        private static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }
    }
}
