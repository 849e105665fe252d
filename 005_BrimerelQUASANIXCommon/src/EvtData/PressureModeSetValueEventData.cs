/*
 * Carries a pressure mode as data-store event data; IsDataEqual compares PressureMode when the
 * other event is the same type, and hands every other type to the base comparison.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.EvtData
{
  [Serializable]
  [DataContract]
  public class PressureModeSetValueEventData : DataStoreEventData
  {
    [DataMember]
    public PressureMode PressureMode { get; set; }

    public override bool IsDataEqual(EventData data)
    {
      if (data is PressureModeSetValueEventData pressModeEvtData)
      {
        return this.PressureMode == pressModeEvtData.PressureMode;
      }
      return base.IsDataEqual(data);
    }
  }
}
