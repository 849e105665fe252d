/*
 * Carries no data of its own, so only its type distinguishes this event.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [DataContract]
    [Serializable]
    public class AcquisitionServiceProcessExitedEventData : QUASANIXEventData
    {
    }
}
