/*
 * Payload-free serializable event type that adds no members to QUASANIXEventData.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
  [Serializable][DataContract]
  public class CalFileSavedEventData : QUASANIXEventData { }
}
