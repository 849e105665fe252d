using Brimerel.DDI.Data;
using Brimerel.QUASANIX.Common.CmdData;

namespace Brimerel.QUASANIX.Common.Optimization
{
    /// <summary>
    /// Starts and stops acquisitions for optimization tasks.
    /// </summary>
    public interface IOptimizationAcquisition
    {
        /// <summary>
        /// overrideStartMode is nullable; null requests no override.
        /// </summary>
        void StartRun(eStartMode? overrideStartMode);

        void StopRun();

        /// <param name="RawFilename">Raw file name constructed internally.</param>
        /// <param name="MethFilename">Acftune2 method path e.g.:- C:/Tune_Setup/data/Method_Templates/QEPlus_H-ESI_5ppm_315o5_75-1000@100_PPIL-Ag4a_+0010_Full_data.meth</param>
        /// <param name="SampleListFilename">"" (empty string)</param>
        /// <param name="lSampleListRowIdx">-1</param>
        /// <param name="lStartMode">0</param>
        /// <param name="lpszVial">Calibrant name involved in acquisition e.g.:- 315.95230;975.42670;1279.97370 (calibrant COC)</param>
        /// <param name="dbInjVolume">0</param>
        /// <param name="lFlags">0</param>
        /// <param name="acquisitionInitiatedByVI">0</param>
        /// <param name="createRawfile">false</param>
        /// <param name="fromDDI">true</param>
        /// <param name="sampleData">RawFilename, SampleListFileName, MethFilename, lSampleListRowIdx, lpszVial, dbInjVolume, and lFlags to create ExperimentDescriptor</param>
        /// <returns></returns>
        bool PrepareForRun(
            string RawFilename,
            string MethFilename,
            string SampleListFilename,
            int lSampleListRowIdx,
            int lStartMode,
            string lpszVial,
            double dbInjVolume,
            int lFlags,
            bool acquisitionInitiatedByVI,
            bool createRawfile, 
            bool fromDDI,
            SampleData sampleData);

        string LastErrorMsg { get; }

        void CloseAnalysis();

        bool UseSoftContactClosure { get; set; }

        /// <summary>
        /// Issues the contact closure from software, for use when UseSoftContactClosure is true.
        /// </summary>
        void SendSoftContactClosure();
    }
}
