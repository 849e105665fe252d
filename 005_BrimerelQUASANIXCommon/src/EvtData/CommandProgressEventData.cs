using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
  /// <summary>
  /// This is for displaying message on progress bar.
  /// ProgressBarWindow is displayed once it receives QUASANIXCommandMessage.
  /// </summary>
  [Serializable]
  [DataContract]
  public class CommandProgressEventData : QUASANIXEventData
  {
    /// <summary>
    /// The default gives an empty message and a progress value of -1.
    /// </summary>
    public CommandProgressEventData()
      : this(String.Empty, -1) { }

    public CommandProgressEventData(String msg, int progressValue)
    {
      this.Message = msg;
      this.ProgressValue = progressValue;
    }

    [DataMember]
    public String Message { get; set; }

    [DataMember]
    public int ProgressValue { get; set; }
  }
}
