/*
 * Describes a raw-file acquisition by file, sample and method names, a comment and an analysis
 * state, plus one derived flag and one inverted flag.
 */
using System;
using System.Runtime.Serialization;

using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [DataContract]
    [Serializable]
    public class RawFileInfoEventData : QUASANIXEventData
    {
        [DataMember]
        public string RawfileName { get; set; }

        [DataMember]
        public string SampleName { get; set; }

        [DataMember]
        public string MethodFileName { get; set; }

        [DataMember]
        public string Comment { get; set; }

        /// <summary>
        /// Not a DataMember: it is recomputed from MethodFileName, so it is false for null, empty
        /// or whitespace-only names and survives serialization only through that property.
        /// </summary>
        public bool IsMethodAcquisition
        {
            get => !string.IsNullOrWhiteSpace(MethodFileName);
        }

        [DataMember]
        public bool IsXCaliburAcquisition { get; set; }

        [DataMember]
        public AnalysisState AnalysisState { get; set; }

        public RawFileInfoEventData(string rawfileName, string szSampleName, string szComment, 
                                    string szMethodFileName, bool bCreateRawfile, AnalysisState analysisState)
        {
            RawfileName = rawfileName;
            SampleName = szSampleName;
            Comment = szComment;
            MethodFileName = szMethodFileName;
            // The stored flag is the inverse of bCreateRawfile, so passing true stores false.
            IsXCaliburAcquisition = !bCreateRawfile;
            AnalysisState = analysisState;
        }
    }
}
