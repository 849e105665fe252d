/*
 * Carries an application mode as data-store event data; IsDataEqual reports equality only when the
 * other event is the same type with the same ApplicationMode, and otherwise falls back to the base
 * comparison.
 */
using System;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Common.Config;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
  [Serializable]
  [DataContract]
  public class ApplicationModeSetValueEventData : DataStoreEventData
  {
    [DataMember]
    public ApplicationMode ApplicationMode { get; set; }

    public override bool IsDataEqual(EventData data)
    {
      if (data is ApplicationModeSetValueEventData appModeEvtData)
      {
        return this.ApplicationMode == appModeEvtData.ApplicationMode;
      }
      return base.IsDataEqual(data);
    }
  }
}
