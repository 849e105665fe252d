/*
 * Carries a TIC graph plot state as data-store event data; IsDataEqual reports equality only for
 * another event of this type with the same PlotState, and otherwise uses the base comparison.
 */
using System;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Framework.Common;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
  [Serializable]
  [DataContract]
  public class TICPlotStateEventData : DataStoreEventData
  {
    [DataMember]
    public GraphPlotState PlotState { get; set; }

    public override bool IsDataEqual(EventData data)
    {
      if (data is TICPlotStateEventData TICPlotStateEvtData)
      {
        return this.PlotState == TICPlotStateEvtData.PlotState;
      }

      return base.IsDataEqual(data);
    }
  }
}
