namespace RetentionTimeAlignment
{
    /// <summary>
    /// One retention-time shift estimate of a simulation; a row of the .metrics file (see
    /// MetricsColumn). Times are in seconds.
    /// </summary>
    public class AlignmentMetrics
    {
        public float RTSec { get; set; }
        public float NominalCenterSec { get; set; }
        public float RawEstimateSec { get; set; }
        public float ShiftEstimateSec { get; set; }
        public float WidthSec { get; set; }
        public float ShiftEstimateLeftSec { get; set; }
        public float ShiftEstimateRightSec { get; set; }
        public bool IsWellFormed { get; set; }
        public float ElapsedTimeMSec { get; set; }
        public float ApexHeight { get; set; }
    }
}
