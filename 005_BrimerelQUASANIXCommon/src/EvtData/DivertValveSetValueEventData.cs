/*
 * Carries the status of two divert valves, A and B, as data-store event data. IsDataEqual compares
 * the Position, Status and Type of valve B first and then valve A. The result is true only when
 * both valves match on all three fields. An event of another type goes to the base comparison.
 */
using System;
using Brimerel.QUASANIX.Framework.Common;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
  [Serializable]
  [DataContract]
  public class DivertValveSetValueEventData : DataStoreEventData
  {
    /// <summary>
    /// Both statuses start as fresh instances, so a default-constructed event has non-null valve
    /// statuses to compare.
    /// </summary>
    [DataMember] public DivertValveStatus DivertValveAStatus { get; set; } = new DivertValveStatus();
    [DataMember] public DivertValveStatus DivertValveBStatus { get; set; } = new DivertValveStatus();

    public override bool IsDataEqual(EventData data)
    {
      DivertValveSetValueEventData divertEvtData = data as DivertValveSetValueEventData;

      // Starting at false means that a failed or skipped valve B check decides the final answer.
      bool isEqual = false;
      //Check if the DivertValveSetValueEventData passed in to this function is formed.
      if (divertEvtData != null)
      {
        // If either side's valve B status is null, isEqual stays false, so the result is false
        // whatever valve A holds.
        if (this.DivertValveBStatus != null && divertEvtData.DivertValveBStatus != null)
        {
          isEqual = ((this.DivertValveBStatus.Position == divertEvtData.DivertValveBStatus.Position)
                     && (this.DivertValveBStatus.Status == divertEvtData.DivertValveBStatus.Status)
                     && (this.DivertValveBStatus.Type == divertEvtData.DivertValveBStatus.Type));
        }

        // Both valves must be equal: valve A's result is combined with valve B's.
        isEqual = isEqual && this.DivertValveAStatus != null && divertEvtData.DivertValveAStatus != null
                  && (this.DivertValveAStatus.Position == divertEvtData.DivertValveAStatus.Position)
                  && (this.DivertValveAStatus.Status == divertEvtData.DivertValveAStatus.Status)
                  && (this.DivertValveAStatus.Type == divertEvtData.DivertValveAStatus.Type);

        return isEqual;
      }

      // Reached only when data is not a DivertValveSetValueEventData; a null data also lands here.
      return base.IsDataEqual(data);
    }
  }
}
