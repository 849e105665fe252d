/*
 * Two calibration request data contracts: one carries a compound type, the other a WhichItems
 * selector. The using alias ties CompoundType to the MethodData namespace, so another type with
 * that name elsewhere does not clash.
 */
using System.Runtime.Serialization;
using CompoundType = Brimerel.QUASANIX.Common.MethodData.CompoundType;

namespace Brimerel.DDI.Driver.CommandData
{
    [DataContract]
    public class CalibrationSettingRequestCmdData
    {
        #region -=-=-=-=-=-=- DATA MEMBER PROPERTIES -=-=-=-=-=-=-

        [DataMember]
        public CompoundType CompoundTypeValue { get; set; }

        #endregion
    }

    [DataContract]
    public class GetCalibrationItemsInfoCmdData
    {
        #region -=-=-=-=-=-=- DATA MEMBER PROPERTIES -=-=-=-=-=-=-

        [DataMember]
        public WhichItems WhichItems { get; set; }

        #endregion
    }
}
