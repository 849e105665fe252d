/*
 * Serializable event payload with one flag reporting whether the sequence queue is empty.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
  [Serializable][DataContract]
  public class SequenceQueueInfoEventData : QUASANIXEventData
  {
    [DataMember]
    public Boolean QueueEmpty { get; set; }
  }
}
