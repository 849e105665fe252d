using System.IO;

using Brimerel.QUASANIX.Common.Log;

namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// CTor service methods, shared by all instruments.
    /// </summary>
    public static class SequenceFileHelper
    {
        /// <summary>
        /// Ctor service to handle sequence file creation
        /// </summary>
        /// <param name="SampleListFilename">Starting Sample List Filename</param>
        /// <param name="validSequenceFileName">returned True/False indicating valid SampleListFilename</param>
        /// <param name="tmpSeqenceFileName">path to tmp sequence file</param>
        /// <param name="fiSequence">file info on in coming Sequence</param>
        /// <param name="fiSequenceCopy">file info on on tmp sequence file</param>
        public static void SequenceFileSetup(string SampleListFilename, ref bool validSequenceFileName, ref string tmpSeqenceFileName, ref FileInfo fiSequence, ref FileInfo fiSequenceCopy)
        {
            validSequenceFileName = !string.IsNullOrWhiteSpace(SampleListFilename);

            if (validSequenceFileName)
            {
                // attempt to create tmp sequence file.
                Logger.LogInfo("PrepareForRun: Get Sequence file {0}", SampleListFilename);
                fiSequence = new FileInfo(SampleListFilename);

                if (!fiSequence.Exists)
                {
                    Logger.LogError("ERROR> PrepareForRun: Sequence file {0} Does NOT exist", SampleListFilename);
                }
                else
                {
                    // name the new file with .sld .sek .seq from the copy (fiSequenceCopy) to ensure correct processing in XCTE
                    // create tmp file with different name
                    // original Sequence might be SLD file with accompanying CON file like LIMS
                    string ofileTmp = Path.GetTempFileName();
                    // GetTempFileName creates an empty file; it is deleted so that only the name
                    // is reused, with the original extension added.
                    File.Delete(ofileTmp);
                    tmpSeqenceFileName = ofileTmp + fiSequence.Extension;

                    fiSequenceCopy = new FileInfo(tmpSeqenceFileName);
                    // Clears any leftover file at that name so that CopyTo, which does not
                    // overwrite, succeeds.
                    fiSequenceCopy.Delete();

                    fiSequence.CopyTo(tmpSeqenceFileName);
                    // The FileInfo was created before the copy, and Exists reflects the state
                    // cached at that time unless refreshed.
                    if (!fiSequenceCopy.Exists)
                    {
                        Logger.LogError("ERROR> PrepareForRun: Copy of Sequence file {0} Does NOT exist", tmpSeqenceFileName);
                    }
                }
            }
        }
    }
}
