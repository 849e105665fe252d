// Stand-in for the instrument maker's raw-file reader (not to be had): the interfaces that the
// suite calls. RawTextFile implements them over the text format described in RawTextFile.cs.
using BrimerelFisher.CommonCore.Data.Business;
using BrimerelFisher.CommonCore.Data.FilterEnums;

namespace BrimerelFisher.CommonCore.Data.Interfaces
{
    public interface IScanFilter
    {
        MSOrderType MSOrder { get; }
        MassAnalyzerType MassAnalyzer { get; }
        PolarityType Polarity { get; }
        ScanModeType ScanMode { get; }
        int CompensationVoltageCount { get; }
        double CompensationVoltageValue(int index);
        Range GetMassRange(int index);
        ActivationType GetActivation(int index);
        double GetEnergy(int index);
        double GetMass(int index);
        double GetIsolationWidth(int index);
    }

    public interface IScanEvent
    {
        MSOrderType MSOrder { get; }
        MassAnalyzerType MassAnalyzer { get; }
    }

    public interface IChromatogramSettings
    {
        string Filter { get; }
        int MassRangeCount { get; }
        Range[] MassRanges { get; }
        TraceType Trace { get; }
    }

    public interface IChromatogramData
    {
        /// <summary>Retention times in minutes, one array per trace.</summary>
        double[][] PositionsArray { get; }
        double[][] IntensitiesArray { get; }
    }

    public interface IRawData
    {
        /// <summary>The scan's points; the given statistics object is filled with the scan's statistics.</summary>
        SegmentedScan GetSegmentedScanFromScanNumber(int scanNumber, ScanStatistics stats);
        /// <summary>The scan's centroid peaks; empty (Length 0) for a profile scan.</summary>
        CentroidStream GetCentroidStream(int scanNumber, bool includeReferenceAndExceptionPeaks);
    }

    public interface IRawDataPlus : IRawData
    {
        bool IsOpen { get; }
        bool IsError { get; }
        RunHeader RunHeader { get; }
        InstrumentSelection SelectedInstrument { get; }
        void SelectInstrument(Device device, int instrumentIndex);
        IScanFilter GetFilterForScanNumber(int scanNumber);
        /// <summary>The distinct filters of the run, in order of first appearance.</summary>
        IScanFilter[] GetFilters();
        ScanStatistics GetScanStatsForScanNumber(int scanNumber);
        IScanEvent GetScanEventForScanNumber(int scanNumber);
        /// <summary>A number when the stored text is one, else the text.</summary>
        object GetTrailerExtraValue(int scanNumber, int index);
        LogEntry GetTrailerExtraInformation(int scanNumber);
        /// <summary>The scan whose start time is nearest the given time in minutes.</summary>
        int ScanNumberFromRetentionTime(double retentionTimeMin);
        IChromatogramData GetChromatogramData(IChromatogramSettings[] settings, int startScan, int endScan);
    }
}
