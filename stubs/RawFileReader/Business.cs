// Stand-in for the instrument maker's raw-file reader (not to be had): the data classes that the
// suite reads. See RawTextFile.cs for the text format they are filled from.
using System.Linq;

namespace BrimerelFisher.CommonCore.Data.Business
{
    public class Range
    {
        public Range(double low, double high) { Low = low; High = high; }
        public double Low { get; }
        public double High { get; }
    }

    public class RunHeader
    {
        public int FirstSpectrum { get; set; }
        public int LastSpectrum { get; set; }
        /// <summary>Start time of the last scan, in minutes.</summary>
        public double EndTime { get; set; }
    }

    public class InstrumentSelection
    {
        public InstrumentSelection(Device deviceType) { DeviceType = deviceType; }
        public Device DeviceType { get; }
    }

    public class ScanStatistics
    {
        /// <summary>Minutes.</summary>
        public double StartTime { get; set; }
        public double TIC { get; set; }
        public double BasePeakMass { get; set; }
        public double BasePeakIntensity { get; set; }
        public double LowMass { get; set; }
        public double HighMass { get; set; }
        public bool IsCentroidScan { get; set; }
    }

    public class SimpleScan
    {
        public double[] Masses { get; set; }
        public double[] Intensities { get; set; }
    }

    public class SegmentedScan
    {
        public double[] Positions { get; set; }
        public double[] Intensities { get; set; }
        public SimpleScan ToSimpleScan() { return new SimpleScan { Masses = Positions.ToArray(), Intensities = Intensities.ToArray() }; }
    }

    public class CentroidStream
    {
        public double[] Masses { get; set; }
        public double[] Intensities { get; set; }
        /// <summary>Null when the file gives no resolutions.</summary>
        public double[] Resolutions { get; set; }
        public int Length { get { return Masses.Length; } }
    }

    public class LogEntry
    {
        public string[] Labels { get; set; }
    }
}
