/*
 * Command payload with no data members; its type alone marks the request. The constructor does no
 * initialization.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public   class SequenceQueueCmdData : QUASANIXCommandData
    {
        #region -=-=-=-=-=-=- CONCRETE CONSTRUCTORS -=-=-=-=-=-=-

        public SequenceQueueCmdData()
        {
        }

        #endregion
    }
}
