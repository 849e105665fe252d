/*
 * Carries a syringe pump status as data-store event data. IsDataEqual treats two events of this
 * type as equal when the status volume, flow rate, diameter and state all match. Any other event
 * type falls through to the base comparison.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.EvtData
{
  [Serializable]
  [DataContract]
  public class SyringePumpSetValueEventData : DataStoreEventData
  {
    [DataMember] 
    public SyringPumpStatus SyringeStatus { get; set; }

    public override bool IsDataEqual(EventData data)
    {
      if (data is SyringePumpSetValueEventData syrSetEvtData)
      {
          // Only these four fields decide equality; any other members of SyringeStatus play no
          // part in the comparison.
          return this.SyringeStatus.Volume == syrSetEvtData.SyringeStatus.Volume
                 && this.SyringeStatus.FlowRate == syrSetEvtData.SyringeStatus.FlowRate
                 && this.SyringeStatus.Diameter == syrSetEvtData.SyringeStatus.Diameter
                 && this.SyringeStatus.Status == syrSetEvtData.SyringeStatus.Status;
      }
      return base.IsDataEqual(data);
    }
  }
}
