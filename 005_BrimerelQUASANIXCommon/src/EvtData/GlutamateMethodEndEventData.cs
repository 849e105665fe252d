using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
  /// <summary>
  /// Data Model of GlutMethodEnd iPort commands
  /// </summary>
  [Serializable]
  [DataContract]
  public class GlutamateMethodEndEventData : QUASANIXEventData
  {

  }
}
