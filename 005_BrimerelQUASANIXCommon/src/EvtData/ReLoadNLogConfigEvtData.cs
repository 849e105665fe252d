using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.EvtData
{
  /// <summary>
  /// This class is used to send diagnostic command to re-load NLog configurations.
  /// It is defined DTOs to be used in parser/application service/client side.
  /// </summary>
  [Serializable]
  [DataContract]
  public class ReloadNLogConfigEvtData : DiagnosticDataSystemCommandEvtData
  {
    /// <summary>
    /// All command parameters are handed to the base command class unchanged.
    /// </summary>
    public ReloadNLogConfigEvtData(Dictionary<String, String> cmdParams)
      : base(cmdParams)
    {

    }
  }
}
