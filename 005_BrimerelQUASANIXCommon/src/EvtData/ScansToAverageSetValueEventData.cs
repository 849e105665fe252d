/*
 * Carries a scans-to-average count as a double in data-store event data; equality uses exact
 * double comparison, so 2.0 and 2.0000001 differ, and other event types go to the base comparison.
 */
using System;
using Brimerel.QUASANIX.Framework.Common;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
  [Serializable]
  [DataContract]
  public class ScansToAverageSetValueEventData : DataStoreEventData
  {
    [DataMember] 
    public double ScansToAverage { get; set; }

    public override bool IsDataEqual(EventData data)
    {
      if (data is ScansToAverageSetValueEventData scanAvgEvtData)
      {
        return this.ScansToAverage == scanAvgEvtData.ScansToAverage;
      }
      return base.IsDataEqual(data);
    }
  }
}
