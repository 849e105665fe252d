/*
 * Device statuses, numbered from 0 in declaration order.
 */
namespace Brimerel.QUASANIX.Common.EvtData
{
    public enum EDEVICESTATUS
    {
        eVI_Initializing,
        eVI_ReadyToDownload,
        eVI_Downloading,
        eVI_PreparingForRun,
        eVI_ReadyForRun,
        eVI_WaitingForContactClosure,
        eVI_Running,
        eVI_PostRun,
        eVI_Error,
        eVI_Busy,
        eVI_NotConnected,
        eVI_StandBy,
        eVI_Off,
        eVI_ServerFailed,
        eVI_LampWarmup,
        eVI_NotReady,
        eVI_DirectControl,
        /// <summary>
        /// This equals 17, the number of statuses above, so it can serve as a count or array size.
        /// </summary>
        eVI_NUM_OF_STATUSES
    }

}
