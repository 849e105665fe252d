using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.EvtData
{
  /// <summary>
  /// Defines the event to indicate that the self-check completed.
  /// </summary>
  [Serializable]
  [DataContract]
  public class SelfCheckCompletedEvtData : QUASANIXEventData
  {
    /// <summary>
    /// Gets or sets the self-check result.
    /// </summary>
    [DataMember]
    public SelfCheckProcessResult Result { get; set; }

    /// <summary>
    /// Gets or sets the time that the self-check process started, which is on autosampler sequence queued.
    /// </summary>
    [DataMember]
    public DateTime StartTime { get; set; }

    /// <summary>
    /// Gets or sets the time that the self-check process ended.
    /// </summary>
    [DataMember]
    public DateTime EndTime { get; set; }

    /// <summary>
    /// Gets or sets the message for the self-check completion.
    /// </summary>
    [DataMember]
    public String Message { get; set; }

    /// <summary>
    /// Identifier for self check session which is covering most of the operations done during
    /// self check such as autotune, calibration, leak check etc.
    /// </summary>
    [DataMember]
    public Guid SessionID { get; set; }


    /// <summary>
    /// A wrapper event for evaluation CommandComplete Event.
    /// </summary>
    [DataMember]
    public CommandCompleteEventData CommandResult { get; set; }

  }

}
