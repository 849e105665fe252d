using System;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Common.Config;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
  /// <summary>
  /// Defines the data store event data for the self-check status.
  /// </summary>
  [Serializable]
  [DataContract]
  public class SelfCheckStatusEvtData : DataStoreEventData
  {
    /// <summary>
    /// Gets or sets the status of the self-check process.
    /// </summary>
    [DataMember]
    public SelfCheckStatus Status { get; set; }

    /// <summary>
    /// Gets or sets the start time of the self-check process.
    /// </summary>
    [DataMember]
    public DateTimeOffset? StartTime { get; set; }

    /// <summary>
    /// Returns false, indicating the data not equals to currently cached.
    /// </summary>
    public override bool IsDataEqual(EventData data)
    {
      // Each status event counts as a change, so repeated statuses with the same values are not
      // suppressed.
      return false;
    }
  }
}
