/*
 * Serializable event payload whose only content is the integer Synced, exported as a data member.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
  [Serializable]
  [DataContract]
  public class CVScanResultEvtData : QUASANIXEventData
  {
    [DataMember]
    public int Synced;
  }
}
