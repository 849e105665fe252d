using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Brimerel.QUASANIX.Common.SignalProcessing;
using Brimerel.QUASANIX.Glutamate;
using QUASANIX.Tests.Alignment;
using Xunit;

namespace QUASANIX.Tests.SignalProcessing
{
    /// <summary>
    /// 007's rules that the alignment jobs rest on (Haar compression, regularisation,
    /// interpolation, centroiding) and its raw-scan conversion, on scans written in the raw-file
    /// stand-in's format.
    /// </summary>
    public class SignalProcessingTests
    {
        [Fact]
        public void HaarTransform_KeepsTheCoefficientsOfItsType()
        {
            float[] Compress(HaarType type) => new HaarTransform(8, 2, type).Compress(new float[] { 1, 2, 3, 4, 5, 6, 7, 8 });

            // Two levels: pair sums 3 7 11 15, then 10 26 scaled by 1/2; the level-2 differences
            // -4 -4 scaled by 1/2. Level 2 keeps 2^(2-1) values of a kind.
            Assert.Equal(new float[] { -2, -2 }, Compress(HaarType.Default));
            Assert.Equal(new float[] { 5, 13 }, Compress(HaarType.None));
            Assert.Equal(new float[] { 5, 13, -2, -2 }, Compress(HaarType.AveragesAndDetails));
            // An input shorter than a power of two is centred in zeros: 0 1 2 3 4 5 0 0.
            Assert.Equal(new float[] { 3, 4.5f }, new HaarTransform(5, 2, HaarType.None).Compress(new float[] { 1, 2, 3, 4, 5 }));
            // 128 ones at level 3 leave 16 averages of 8 / 2^1.5 and zero details; the details are
            // taken from past all 16 averages.
            var ones = Enumerable.Repeat(1f, 128);
            Assert.Equal(new float[4], new HaarTransform(128, 3, HaarType.Details).Compress(ones.ToArray()));
            Assert.Equal(new[] { 2.83, 2.83, 2.83, 2.83, 0, 0, 0, 0 },
                         new HaarTransform(128, 3, HaarType.AveragesAndDetails).Compress(ones.ToArray()).Select(x => Math.Round(x, 2)));
        }

        /// <summary>
        /// On a comma-decimal system the boxes show and take decimal points, as 012 writes its ranges
        /// and the binding converts its numbers (en-US unless set); the rules must read them alike.
        /// </summary>
        [Fact]
        public void ValidationRules_ReadDecimalPointsOnACommaDecimalSystem()
        {
            CommaDecimal.Run(() =>
            {
                var range = new DoubleRangeValidationRule { Min = 0, Max = 10000 };
                Assert.True(range.Validate("1.5-3", CultureInfo.CurrentCulture).IsValid);
                Assert.Equal(41.5, range.GetExtent("0.0-41.5").Max);
                Assert.True(new DoubleValidationRule { Min = 0, Max = 1 }.Validate("0.8", new CultureInfo("en-US")).IsValid);
            });
        }

        [Fact]
        public void RegularizeCentroids_SharesAPeakBetweenItsNearestBins()
        {
            // Axis 100, 100.5, 101, 101.5: 100.1 gives 80 % to 100 and 20 % to 100.5; 101.9 lies
            // past the last point but within last_mass and goes wholly to 101.5; 103 is dropped.
            var spectrum = Regularize.RegularizeCentroids(new float[] { 100.1f, 101.9f, 103f }, new float[] { 10, 4, 7 }, 100, 102, 0.5f);

            Assert.Equal(new float[] { 100, 100.5f, 101, 101.5f }, spectrum.Masses);
            Assert.Equal(new[] { 8.0, 2.0, 0.0, 4.0 }, spectrum.Intensities.Select(x => Math.Round(x, 4)));
            Assert.Throws<ArgumentOutOfRangeException>(() => Regularize.RegularizeCentroids(new float[0], new float[0], 100, 102, 0));
        }

        [Fact]
        public void Interpolate1D_BlendsTheBracketingPointsAndHoldsTheEdges()
        {
            var x = new float[] { 1, 3, 7 };
            var y = new float[] { 10, 20, 40 };

            Assert.Equal(12.5f, new Interpolate1D(x, 1.5f).ProcessPoint(y));
            Assert.Equal(30f, new Interpolate1D(x, 5f).ProcessPoint(y));
            Assert.Equal(40f, new Interpolate1D(x, 9f).ProcessPoint(y));
            Assert.Equal(10f, new Interpolate1D(x, 0f).ProcessPoint(y));
            Assert.Throws<ArgumentException>(() => new Interpolate1D(x, 2f).ProcessPoint(new float[] { 1, 2 }));
        }

        [Fact]
        public void Centroider_CentroidsAProfileScanOfTheRawFile()
        {
            using var dir = new TempFolder();
            var inv = CultureInfo.InvariantCulture;
            // Two Gaussian peaks (sigma 0.02) at 400.5 and 401.5, farther apart than the 0.6 m/z merge
            // distance, sampled every 0.01 m/z. A prescan ("On"), so its threshold is not scaled by injection time.
            var points = Enumerable.Range(0, 201).Select(i => 400 + i * 0.01).Select(m =>
                string.Format(inv, "{0:F2}:{1:F3}", m, 1000 * Math.Exp(-0.5 * Math.Pow((m - 400.5) / 0.02, 2)) + 500 * Math.Exp(-0.5 * Math.Pow((m - 401.5) / 0.02, 2))));
            File.WriteAllText(dir["profile.raw"], RunFiles.Trailer + "\nSCAN 1 0.5 FTMS + p NSI Full ms [400.00-402.00]\nEXTRA 1;0.1;On;0;10\nPROFILE " + string.Join(" ", points) + "\n");

            var spectrum = Centroider.GetCentroidedSpectrum(Utilities.OpenRawFile(dir["profile.raw"]), 1);

            Assert.Equal(2, spectrum.Size);
            Assert.Equal(400.5, spectrum.Masses[0], 2);
            Assert.Equal(401.5, spectrum.Masses[1], 2);
            // The summed samples of a Gaussian: height * sigma * sqrt(2 pi) / step, about 5013, less
            // the tails below the threshold.
            Assert.InRange(spectrum.Intensities[0], 4950, 5013.3);
            Assert.Equal(2.0, spectrum.Intensities[0] / spectrum.Intensities[1], 2);
            Assert.Equal(0.5f, spectrum.ScanTimeMin);
        }

        [Fact]
        public void RawFileToMSScan_PacksTheScanWithItsPrecursorAndResolutions()
        {
            using var dir = new TempFolder();
            File.WriteAllText(dir["scan.RAW"], RunFiles.Trailer + "\n" +
                "SCAN 1 2.5 FTMS + p NSI Full ms2 500.00@hcd30.00 iso=4.00 [150.00-1200.00]\n" +
                "EXTRA 2;0.1;Off;500.01;12.5\nCENTROIDS 200.1:100:60000 300.2:400:50000\n");
            var reader = Utilities.OpenRawFile(dir["scan.RAW"]);

            var scan = RawFileToMSScanConversion.GetMSScanForScanNumber(reader, RawFileToMSScanConversion.GetTrailerExtraIndices(reader), 1);

            Assert.Equal(1u, scan.ScanNumber);
            Assert.Equal(150f, scan.RetentionTimeSec);
            Assert.Equal(MZAnalyzer.Orbitrap, scan.Analyzer);
            Assert.Equal(MZDataDype.Centroid, scan.DataType);
            Assert.Equal(MSOrderType.MS2, scan.MsOrder);
            Assert.Equal(ActivationType.HCD_ETD, scan.ActivationType);
            Assert.Equal(12.5f, scan.InjectionTimeMsec);
            Assert.Equal(new[] { 500f }, scan.GetPrecursorMzArray());
            Assert.Equal(new short[] { 2 }, scan.GetPrecursorZArray());
            Assert.Equal(new[] { 4f }, scan.GetIsolationMzArray());
            Assert.Equal(new[] { 30f }, scan.GetActivationValueArray());
            var spectrum = scan.Spectrum.Value;
            Assert.Equal(new[] { 200.1f, 300.2f }, spectrum.GetMzsArray());
            Assert.Equal(new[] { 100f, 400f }, spectrum.GetIntensitiesArray());
            Assert.Equal(new[] { 60000f, 50000f }, spectrum.GetResolutionsArray());
            Assert.Equal(Polarity.Pos, spectrum.Polarity);
            Assert.Equal(500f, spectrum.Tic);
            Assert.Equal(300.2f, spectrum.BasePeakMz);

            // With the labels in another order the injection time is read from its own slot.
            File.WriteAllText(dir["other.RAW"], "TRAILER Ion Injection Time (ms):;Charge State:\n" +
                "SCAN 1 2.5 FTMS + p NSI Full ms2 500.00@hcd30.00 iso=4.00 [150.00-1200.00]\nEXTRA 12.5;2\nCENTROIDS 200.1:100\n");
            reader = Utilities.OpenRawFile(dir["other.RAW"]);
            Assert.Equal(12.5f, RawFileToMSScanConversion.GetMSScanForScanNumber(reader, RawFileToMSScanConversion.GetTrailerExtraIndices(reader), 1).InjectionTimeMsec);
        }
    }
}
