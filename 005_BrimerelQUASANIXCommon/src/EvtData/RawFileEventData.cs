using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
  /// <summary>
  /// Raw File Opened/Closed iPort Command Event
  /// </summary>
  [Serializable]
  [DataContract]
  public class RawFileEventData : QUASANIXEventData
  {
    /// <summary>
    /// True if opened
    /// </summary>
    [DataMember]
    public Boolean Opened { get; set; }
    
    /// <summary>
    /// True if Closed
    /// </summary>
    [DataMember]
    public Boolean Closed { get; set; }

    /// <summary>
    /// File name including path
    /// </summary>
    [DataMember]
    public String RawFileName { get; set; }
  }
}
