// Stand-in for the instrument maker's raw-file reader (namespace BrimerelFisher.CommonCore.Data...),
// which is not to be had. It offers only the members the suite calls and reads a small text format
// of its own, so that the suite's code computes from real input. A ".raw" file in this format is:
//
//   # a comment; blank lines are skipped too
//   TRAILER <label>;<label>;...           trailer-extra labels shared by all scans (optional)
//   SCAN <number> <start time, min> <filter>
//   EXTRA <value>;<value>;...             this scan's trailer-extra values in label order (optional)
//   CENTROIDS <m/z>:<intensity>[:<resolution>] ...   the scan's centroid peaks, or
//   PROFILE <m/z>:<intensity> ...         its profile points, evenly spaced in m/z
//
// Scans are numbered consecutively in ascending time. Numbers use '.' as the decimal point.
// A filter is words separated by spaces, for example
//   FTMS + p NSI Full ms [400.00-1000.00]
//   FTMS + p NSI Full ms2 500.00@hcd30.00 iso=4.00 cv=-45.00 [150.00-2000.00]
// analyzer ITMS|TQMS|TOFMS|FTMS; polarity +|-; scan mode Full|Zoom|SIM; order ms|ms2|ms3|ms4;
// <precursor m/z>@<cid|hcd><energy> for each activation; iso=<isolation width>; cv=<compensation
// voltage>; [<low>-<high>,...] the mass ranges. Other words (p, c, NSI) are only kept in the text,
// which is what the filter's ToString returns. Scan statistics come from the points and the
// filter's mass range; a CENTROIDS scan counts as a centroid scan.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using BrimerelFisher.CommonCore.Data.Business;
using BrimerelFisher.CommonCore.Data.FilterEnums;
using BrimerelFisher.CommonCore.Data.Interfaces;
using Range = BrimerelFisher.CommonCore.Data.Business.Range;

namespace BrimerelFisher.CommonCore.Data
{
    public static class RawFileReaderFactory
    {
        /// <summary>Reads the whole file; a file that can't be read gives a reader with IsError set.</summary>
        public static IRawDataPlus ReadFile(string fileName)
        {
            return new RawTextFile(fileName);
        }
    }

    /// <summary>Scan filter parsed from the filter text of a SCAN line.</summary>
    public class ScanFilterText : IScanFilter, IScanEvent
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        readonly string _text;
        readonly List<Range> _ranges = new List<Range>();
        readonly List<double> _masses = new List<double>();
        readonly List<double> _energies = new List<double>();
        readonly List<ActivationType> _activations = new List<ActivationType>();
        readonly List<double> _cvs = new List<double>();
        double _isolation_width;

        public ScanFilterText(string text)
        {
            _text = Regex.Replace(text.Trim(), @"\s+", " ");
            foreach (var word in _text.Split(' '))
            {
                Match m;
                switch (word)
                {
                    case "ITMS": MassAnalyzer = MassAnalyzerType.MassAnalyzerITMS; continue;
                    case "TQMS": MassAnalyzer = MassAnalyzerType.MassAnalyzerTQMS; continue;
                    case "TOFMS": MassAnalyzer = MassAnalyzerType.MassAnalyzerTOFMS; continue;
                    case "FTMS": MassAnalyzer = MassAnalyzerType.MassAnalyzerFTMS; continue;
                    case "+": Polarity = PolarityType.Positive; continue;
                    case "-": Polarity = PolarityType.Negative; continue;
                    case "Full": ScanMode = ScanModeType.Full; continue;
                    case "Zoom": ScanMode = ScanModeType.Zoom; continue;
                    case "SIM": ScanMode = ScanModeType.Sim; continue;
                    case "ms": MSOrder = MSOrderType.Ms; continue;
                    case "ms2": MSOrder = MSOrderType.Ms2; continue;
                    case "ms3": MSOrder = MSOrderType.Ms3; continue;
                    case "ms4": MSOrder = MSOrderType.Ms4; continue;
                }
                if ((m = Regex.Match(word, @"^([\d.]+)@(cid|hcd)([\d.]+)$")).Success)
                {
                    _masses.Add(double.Parse(m.Groups[1].Value, Inv));
                    _activations.Add(m.Groups[2].Value == "cid" ? ActivationType.CollisionInducedDissociation
                                                                 : ActivationType.HigherEnergyCollisionalDissociation);
                    _energies.Add(double.Parse(m.Groups[3].Value, Inv));
                }
                else if (word.StartsWith("iso="))
                    _isolation_width = double.Parse(word.Substring(4), Inv);
                else if (word.StartsWith("cv="))
                    _cvs.Add(double.Parse(word.Substring(3), Inv));
                else if (word.StartsWith("["))
                {
                    foreach (Match r in Regex.Matches(word, @"([\d.]+)-([\d.]+)"))
                        _ranges.Add(new Range(double.Parse(r.Groups[1].Value, Inv), double.Parse(r.Groups[2].Value, Inv)));
                }
            }
            if (_ranges.Count == 0)
                throw new FormatException($"Scan filter '{_text}' has no mass range");
        }

        public MSOrderType MSOrder { get; } = MSOrderType.Ms;
        public MassAnalyzerType MassAnalyzer { get; } = MassAnalyzerType.MassAnalyzerFTMS;
        public PolarityType Polarity { get; } = PolarityType.Positive;
        public ScanModeType ScanMode { get; } = ScanModeType.Full;
        public int CompensationVoltageCount { get { return _cvs.Count; } }
        public double CompensationVoltageValue(int index) { return _cvs[index]; }
        public Range GetMassRange(int index) { return _ranges[index]; }
        public ActivationType GetActivation(int index) { return _activations[index]; }
        public double GetEnergy(int index) { return _energies[index]; }
        public double GetMass(int index) { return _masses[index]; }
        /// <summary>
        /// The index is ignored: every index gives the filter's one iso= width, or 0 when the text
        /// has none, whereas the real reader gives the width of the stage the index names.
        /// </summary>
        public double GetIsolationWidth(int index) { return _isolation_width; }
        public Range[] MassRanges { get { return _ranges.ToArray(); } }
        public override string ToString() { return _text; }
    }

    /// <summary>An open file in the text format described at the top of this file.</summary>
    public class RawTextFile : IRawDataPlus
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        class Scan
        {
            public double StartTimeMin;
            public ScanFilterText Filter;
            public string[] Extra = new string[0];
            public double[] Masses = new double[0];
            public double[] Intensities = new double[0];
            public double[] Resolutions;
            public bool IsCentroid;
        }

        readonly List<Scan> _scans = new List<Scan>();
        string[] _trailer_labels = new string[0];

        public RawTextFile(string fileName)
        {
            try
            {
                Scan scan = null;
                foreach (var raw_line in File.ReadAllLines(fileName))
                {
                    var line = raw_line.Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    int space = line.IndexOf(' ');
                    var key = space < 0 ? line : line.Substring(0, space);
                    var rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
                    switch (key)
                    {
                        case "TRAILER":
                            _trailer_labels = rest.Split(';').Select(x => x.Trim()).ToArray();
                            break;
                        case "SCAN":
                            var parts = rest.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                            if (int.Parse(parts[0], Inv) != _scans.Count + 1)
                                throw new FormatException($"Scan {parts[0]} is out of order");
                            scan = new Scan { StartTimeMin = double.Parse(parts[1], Inv), Filter = new ScanFilterText(parts[2]) };
                            _scans.Add(scan);
                            break;
                        case "EXTRA":
                            scan.Extra = rest.Split(';').Select(x => x.Trim()).ToArray();
                            break;
                        case "CENTROIDS":
                        case "PROFILE":
                            var points = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                                             .Select(p => p.Split(':').Select(v => double.Parse(v, Inv)).ToArray()).ToArray();
                            scan.Masses = points.Select(p => p[0]).ToArray();
                            scan.Intensities = points.Select(p => p[1]).ToArray();
                            scan.IsCentroid = key == "CENTROIDS";
                            if (scan.IsCentroid && points.Length > 0 && points.All(p => p.Length > 2))
                                scan.Resolutions = points.Select(p => p[2]).ToArray();
                            break;
                        default:
                            throw new FormatException($"Unknown line '{line}'");
                    }
                }
                IsOpen = _scans.Count > 0;
            }
            catch (Exception e) when (e is IOException || e is FormatException || e is NullReferenceException || e is IndexOutOfRangeException)
            {
                IsError = true;
            }
            RunHeader = new RunHeader
            {
                FirstSpectrum = 1,
                LastSpectrum = _scans.Count,
                EndTime = _scans.Count > 0 ? _scans.Last().StartTimeMin : 0
            };
        }

        Scan Get(int scanNumber)
        {
            if (scanNumber < 1 || scanNumber > _scans.Count)
                throw new ArgumentOutOfRangeException(nameof(scanNumber), $"Scan {scanNumber} is not in the file");
            return _scans[scanNumber - 1];
        }

        public bool IsOpen { get; }
        public bool IsError { get; }
        public RunHeader RunHeader { get; }
        public InstrumentSelection SelectedInstrument { get; private set; }

        public void SelectInstrument(Device device, int instrumentIndex)
        {
            if (instrumentIndex != 1)
                throw new ArgumentException($"There is no instrument {instrumentIndex} of type {device}");
            SelectedInstrument = new InstrumentSelection(device);
        }

        public IScanFilter GetFilterForScanNumber(int scanNumber) { return Get(scanNumber).Filter; }
        public IScanEvent GetScanEventForScanNumber(int scanNumber) { return Get(scanNumber).Filter; }

        public IScanFilter[] GetFilters()
        {
            return _scans.GroupBy(s => s.Filter.ToString()).Select(g => (IScanFilter)g.First().Filter).ToArray();
        }

        public ScanStatistics GetScanStatsForScanNumber(int scanNumber)
        {
            var stats = new ScanStatistics();
            FillStats(Get(scanNumber), stats);
            return stats;
        }

        static void FillStats(Scan scan, ScanStatistics stats)
        {
            var ranges = scan.Filter.MassRanges;
            int base_peak = scan.Intensities.Length == 0 ? -1 : Array.IndexOf(scan.Intensities, scan.Intensities.Max());
            stats.StartTime = scan.StartTimeMin;
            stats.TIC = scan.Intensities.Sum();
            stats.BasePeakMass = base_peak < 0 ? 0 : scan.Masses[base_peak];
            stats.BasePeakIntensity = base_peak < 0 ? 0 : scan.Intensities[base_peak];
            stats.LowMass = ranges.Min(r => r.Low);
            stats.HighMass = ranges.Max(r => r.High);
            stats.IsCentroidScan = scan.IsCentroid;
        }

        public SegmentedScan GetSegmentedScanFromScanNumber(int scanNumber, ScanStatistics stats)
        {
            var scan = Get(scanNumber);
            if (stats != null) FillStats(scan, stats);
            return new SegmentedScan { Positions = scan.Masses.ToArray(), Intensities = scan.Intensities.ToArray() };
        }

        public CentroidStream GetCentroidStream(int scanNumber, bool includeReferenceAndExceptionPeaks)
        {
            var scan = Get(scanNumber);
            if (!scan.IsCentroid)
                return new CentroidStream { Masses = new double[0], Intensities = new double[0] };
            return new CentroidStream { Masses = scan.Masses.ToArray(), Intensities = scan.Intensities.ToArray(), Resolutions = scan.Resolutions?.ToArray() };
        }

        /// <summary>
        /// Gives only the TRAILER labels, the same for every scan, and no values; the real reader's
        /// entry also carries that scan's values, which here come one at a time from
        /// GetTrailerExtraValue.
        /// </summary>
        public LogEntry GetTrailerExtraInformation(int scanNumber)
        {
            Get(scanNumber);
            return new LogEntry { Labels = _trailer_labels.ToArray() };
        }

        public object GetTrailerExtraValue(int scanNumber, int index)
        {
            var scan = Get(scanNumber);
            if (index < 0 || index >= scan.Extra.Length)
                throw new ArgumentOutOfRangeException(nameof(index), $"Scan {scanNumber} has no trailer value {index}");
            var text = scan.Extra[index];
            if (int.TryParse(text, NumberStyles.Integer, Inv, out int i)) return i;
            if (double.TryParse(text, NumberStyles.Float, Inv, out double d)) return d;
            return text;
        }

        public int ScanNumberFromRetentionTime(double retentionTimeMin)
        {
            int best = 0;
            for (int i = 1; i < _scans.Count; i++)
                if (Math.Abs(_scans[i].StartTimeMin - retentionTimeMin) < Math.Abs(_scans[best].StartTimeMin - retentionTimeMin))
                    best = i;
            return best + 1;
        }

        class ChromatogramData : IChromatogramData
        {
            public double[][] PositionsArray { get; set; }
            public double[][] IntensitiesArray { get; set; }
        }

        /// <summary>
        /// One trace per setting: for each scan from startScan to endScan whose filter text equals
        /// the setting's filter (any scan when it is empty), the summed intensity inside the mass ranges.
        /// </summary>
        public IChromatogramData GetChromatogramData(IChromatogramSettings[] settings, int startScan, int endScan)
        {
            var positions = new double[settings.Length][];
            var intensities = new double[settings.Length][];
            for (int k = 0; k < settings.Length; k++)
            {
                var setting = settings[k];
                var times = new List<double>();
                var sums = new List<double>();
                for (int n = Math.Max(1, startScan); n <= Math.Min(_scans.Count, endScan); n++)
                {
                    var scan = _scans[n - 1];
                    // A scan counts only when its filter text, spaces collapsed, equals the
                    // setting's Filter exactly; the setting's text is not normalized. A short
                    // filter such as "ms" therefore matches no scan here, whereas the real reader
                    // takes it to mean every scan it describes.
                    if (!string.IsNullOrEmpty(setting.Filter) && scan.Filter.ToString() != setting.Filter) continue;
                    double sum = 0;
                    for (int p = 0; p < scan.Masses.Length; p++)
                        if (setting.MassRanges.Take(setting.MassRangeCount).Any(r => scan.Masses[p] >= r.Low && scan.Masses[p] <= r.High))
                            sum += scan.Intensities[p];
                    times.Add(scan.StartTimeMin);
                    sums.Add(sum);
                }
                positions[k] = times.ToArray();
                intensities[k] = sums.ToArray();
            }
            return new ChromatogramData { PositionsArray = positions, IntensitiesArray = intensities };
        }
    }
}
