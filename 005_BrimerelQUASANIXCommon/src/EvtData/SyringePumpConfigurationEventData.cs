/*
 * Carries whether a syringe pump is configured as data-store event data; IsDataEqual matches two
 * events of this type by that one flag and defers any other type to the base comparison.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.EvtData
{
  [Serializable]
  [DataContract]
  public class SyringePumpConfigurationEventData : DataStoreEventData
  {
    [DataMember]
    public bool IsSyringePumpConfigured { get; set; }

    public override bool IsDataEqual(EventData data)
    {
      if (data is SyringePumpConfigurationEventData SyringeConfigEvtData)
      {
        return SyringeConfigEvtData.IsSyringePumpConfigured == this.IsSyringePumpConfigured;
      }
      return base.IsDataEqual(data);
    }
  }
}
