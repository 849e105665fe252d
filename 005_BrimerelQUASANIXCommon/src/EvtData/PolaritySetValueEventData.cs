/*
 * Carries an ePolarity value as data-store event data; IsDataEqual returns true only for another
 * polarity event with the same Polarity, and defers any other type to the base comparison.
 */
using System;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Common.Config;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
  [Serializable]
  [DataContract]
  public class PolaritySetValueEventData : DataStoreEventData
  {
    [DataMember]
    public ePolarity Polarity { get; set; }

    public override bool IsDataEqual(EventData data)
    {
      if (data is PolaritySetValueEventData polEvtData)
      {
        return this.Polarity == polEvtData.Polarity;
      }
      return base.IsDataEqual(data);
    }
  }
}
