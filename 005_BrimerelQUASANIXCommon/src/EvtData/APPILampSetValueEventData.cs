/*
 * Carries an APPI lamp status as data-store event data; IsDataEqual treats two such events as
 * equal only when their status values match, and passes any other event type to the base
 * comparison.
 */
using System;
using Brimerel.QUASANIX.Common.SystemData;
using Brimerel.QUASANIX.Framework.Common;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
  [Serializable]
  [DataContract]
  public class APPILampSetValueEventData : DataStoreEventData
  {
    [DataMember]
    public eAPPIStatus APPIStatus { get; set; }

    public override bool IsDataEqual(EventData data)
    {
      if (data is APPILampSetValueEventData APPIEvtData)
      {
        return this.APPIStatus == APPIEvtData.APPIStatus;
      }
      return base.IsDataEqual(data);
    }
  }
}
