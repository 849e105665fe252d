/*
 * Carries a graph plot state as data-store event data; two events are equal when both are this
 * type and their PlotState values match, otherwise the base comparison decides.
 */
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Framework.Common;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
  public class MAPlotStateEventData : DataStoreEventData
  {
    [DataMember]
    public GraphPlotState PlotState { get; set; }

    public override bool IsDataEqual(EventData data)
    {
      if (data is MAPlotStateEventData evtData)
      {
        return this.PlotState == evtData.PlotState;
      }
      return base.IsDataEqual(data);
    }

  }
}
