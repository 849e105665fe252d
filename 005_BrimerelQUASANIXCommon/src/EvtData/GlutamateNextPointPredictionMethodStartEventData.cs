/*
 * Carries a model file path and three integer sizes (sequence size, layer count, hidden dimension)
 * without validation; the empty constructor leaves the path null and the sizes zero.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    // also used as typed data model that is serialized for APPCOMM execution
    [DataContract]
    [Serializable]
    public class GlutamateNextPointPredictionMethodStartEventData : QUASANIXEventData
    {
        [DataMember]
        public string ONNXModelPath { get; set; }

        [DataMember]
        public int SequenceSize { get; set; }

        [DataMember]
        public int NumLayers { get; set; }

        [DataMember]
        public int HiddenDimension { get; set; }

        public GlutamateNextPointPredictionMethodStartEventData ()
        {
        }
    }
}
