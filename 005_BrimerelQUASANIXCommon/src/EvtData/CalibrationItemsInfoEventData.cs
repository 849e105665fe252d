/*
 * Event data that carries a list of calibration item descriptions as a public field rather than a
 * property.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.SystemData;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable, DataContract]
    public class CalibrationItemsInfoEventData : QUASANIXEventData
    {
        #region Properties

        [DataMember]
        public List<CalibrationItemInfo> CalibrationItemsInfo;

        #endregion

        #region Constructors

        /// <summary>
        /// Gives the field an empty list, so a newly constructed instance starts with no items
        /// instead of null.
        /// </summary>
        public CalibrationItemsInfoEventData()
        {
            CalibrationItemsInfo = new List<CalibrationItemInfo>();
        }
        #endregion
    }
}
