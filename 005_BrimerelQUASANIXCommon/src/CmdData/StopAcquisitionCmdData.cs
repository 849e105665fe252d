/*
 * Command payload with no data members, identified by its type alone. The constructor does no
 * initialization.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class StopAcquisitionCmdData : QUASANIXCommandData
    {
        #region -=-=-=-=-=-=- CONCRETE CONSTRUCTORS -=-=-=-=-=-=-

        public StopAcquisitionCmdData()
        {
        }

        #endregion
    }
}
