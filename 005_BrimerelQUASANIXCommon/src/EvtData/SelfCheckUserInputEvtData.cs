/*
 * Serializable event payload that carries the user's self-check selection in its single Selected
 * property.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.EvtData
{
  [Serializable][DataContract]
  public class SelfCheckUserInputEvtData : QUASANIXEventData
  {
    [DataMember]
    public SelfCheckSelection Selected { get; set; }
  }
}
