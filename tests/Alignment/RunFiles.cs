using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace QUASANIX.Tests.Alignment
{
    /// <summary>
    /// Writes small runs in the text format of the raw-file stand-in (stubs/RawFileReader): every
    /// 3 s cycle holds one MS1 scan [400-1000] and one DIA MS2 scan [150-1200] for each window.
    /// Thirty features elute as Gaussians (sigma 8 s) at fixed times plus shift_sec; an MS2 scan
    /// holds the fragments of the features inside its window.
    /// </summary>
    internal static class RunFiles
    {
        public const string Trailer = "TRAILER Charge State:;Elapsed Scan Time (sec):;Scan Prescan:;Monoisotopic M/Z:;Ion Injection Time (ms):";
        public const string MS1Filter = "FTMS + p NSI Full ms [400.00-1000.00]";

        public static string DIAFilter(double window, double isolation) =>
            string.Format(CultureInfo.InvariantCulture, "FTMS + p NSI Full ms2 {0:F2}@hcd30.00 iso={1:F2} [150.00-1200.00]", window, isolation);

        public static string Write(string path, double shift_sec = 0, double[] windows = null, double isolation = 20, double minutes = 4)
        {
            windows = windows ?? new[] { 450.0, 470.0 };
            var rnd = new Random(7);
            var features = Enumerable.Range(0, 30).Select(i => new
            {
                Mz = i % 3 == 0 ? windows[i % windows.Length] + rnd.NextDouble() * 8 - 4 : 405 + rnd.NextDouble() * 590,
                Rt = 15 + rnd.NextDouble() * (minutes * 60 - 30),
                Height = 1e4 + rnd.NextDouble() * 1e6,
                Fragments = Enumerable.Range(0, 4).Select(_ => 160 + rnd.NextDouble() * 1000).ToArray()
            }).ToArray();

            var text = new StringBuilder(Trailer + "\n");
            int scan = 0;
            for (double cycle = 0; cycle < minutes * 60; cycle += 3)
            {
                for (int w = -1; w < windows.Length; w++)
                {
                    double time = cycle + (w + 1) * 3.0 / (windows.Length + 1);
                    var peaks = features.Select(f => (f, intensity: f.Height * Math.Exp(-0.5 * Math.Pow((time - shift_sec - f.Rt) / 8, 2)))).Where(p => p.intensity > 50);
                    var points = w < 0 ? peaks.Select(p => (m: p.f.Mz, p.intensity))
                                       : peaks.Where(p => Math.Abs(p.f.Mz - windows[w]) <= isolation / 2).SelectMany(p => p.f.Fragments.Select(m => (m, intensity: p.intensity / 3)));
                    text.Append(string.Format(CultureInfo.InvariantCulture, "SCAN {0} {1:F5} {2}\nEXTRA 2;0.1;Off;0;10\nCENTROIDS", ++scan, time / 60,
                                              w < 0 ? MS1Filter : DIAFilter(windows[w], isolation)));
                    foreach (var p in points.OrderBy(p => p.m))
                        text.Append(string.Format(CultureInfo.InvariantCulture, " {0:F4}:{1:F1}", p.m, p.intensity));
                    text.Append('\n');
                }
            }
            File.WriteAllText(path, text.ToString());
            return path;
        }
    }

    /// <summary>A fresh folder under the temp path, removed after the test.</summary>
    public sealed class TempFolder : IDisposable
    {
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "rtalign_" + Guid.NewGuid().ToString("N"));
        public TempFolder() { Directory.CreateDirectory(Path); }
        public string this[string name] => System.IO.Path.Combine(Path, name);
        public void Dispose() { try { Directory.Delete(Path, true); } catch (IOException) { } }
    }
}
