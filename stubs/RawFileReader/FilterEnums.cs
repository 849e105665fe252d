// Stand-in for the instrument maker's raw-file reader (not to be had): the filter enums that the
// suite reads. See RawTextFile.cs for the text format these come from.
namespace BrimerelFisher.CommonCore.Data.FilterEnums
{
    public enum MSOrderType { Any, Ms, Ms2, Ms3, Ms4 }

    public enum MassAnalyzerType { MassAnalyzerITMS, MassAnalyzerTQMS, MassAnalyzerTOFMS, MassAnalyzerFTMS }

    public enum PolarityType { Negative, Positive }

    public enum ScanModeType { Full, Zoom, Sim }

    public enum ActivationType { CollisionInducedDissociation, HigherEnergyCollisionalDissociation }
}

namespace BrimerelFisher.CommonCore.Data
{
    public enum Device { MS }

    /// <summary>Kind of chromatogram trace; only the summed signal of mass ranges is offered.</summary>
    public enum TraceType { MassRange }
}
