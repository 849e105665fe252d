using Brimerel.QUASANIX.Common;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common
{
    public class SessionTypeConverter
    {
        /// <summary>
        /// Due to what is defined via CM APIs following conversions are made
        /// 1. Session name should not have spaces - remove spaces
        /// 2. Convert Self-Check to Calibration
        /// </summary>
        public static string SessionTypeForCM(SessionType sessionType)
        {
            // SelfCheckCalib should not help in deviceConfig folder creation so change it to calibration
            SessionType sType = (sessionType == new SessionTypeSelfCheckCalibration()) ? new SessionTypeCalibration() : sessionType;
            // Spaces are removed for CM. For example, "Ion Source Optimization" becomes
            // "IonSourceOptimization". A null sessionType throws here.
            string tempSesType = sType.ToString().Replace(" ", string.Empty);
            return tempSesType;
        }
    }
}
