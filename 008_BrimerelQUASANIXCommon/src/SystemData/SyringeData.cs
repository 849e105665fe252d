#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Brimerel.QUASANIX.Common.SystemData
{
    /// <summary>
    /// Volumes are in uL, and inner diameters are in mm.
    /// </summary>
    public static class SyringeData
    {
        /// <summary>
        /// Precision factor for syringe inner diameter check
        /// </summary>
        public const double SyringeIDPrecisionFactor = 0.1;

        /// <summary>
        /// Mapping of the various syringe sizes (in uL) supported by Hyperion 
        /// to their inner diameters (in mm)
        /// </summary>
        public static Dictionary<double, double> SyringeVolumeDiameter = new Dictionary<double, double>
        {
            { 50.0,     1.0300 },
            { 100.0,    1.4570 },
            { 250.0,    2.3030 },
            { 500.0,    3.2570 },
            { 1000.0,   4.6060 },
            { 5000.0,   10.300 },
            { 10000.0,  14.570 }
        };


        /// <summary>
        /// Different syringe sizes (in uL) per instrument type
        /// </summary>
        public static Dictionary<int, double> SyringeVolume = new Dictionary<int, double>
        {
            { 0, 50.0   },
            { 1, 100.0  },
            { 2, 250.0  },
            { 3, 500.0  },
            { 4, 1000.0 },
            { 5, 5000.0 },
            { 6, 10000.0}
        };

        /// <summary>
        /// The default diameter 3.257 is the table entry for the 500 uL default volume, so both
        /// fallbacks describe the same syringe.
        /// </summary>
        public static double DefaultSyringeVolume = 500.0;
        public static double DefaultSyringeDiameter = 3.257;
        public static double DefaultSyringeFlowRate = 3;

        /// <summary>
        /// Number of decimal places used for Syringe Flow rate 
        /// Format(Fx,2) would print 3.75 as 3.75; 3.755 as 3.76;
        /// Format(Fx,3) would print 3.75 as 3.750; 3.755 as 3.755
        /// </summary>
        public static int FlowRatePrecision = 3;

        /// <summary>
        /// Determines whether volume is a supported size
        /// </summary>
        /// <param name="volume">The volume</param>
        /// <returns><c>true</c> if [contains] [the specified volume]; otherwise, <c>false</c>.</returns>
        public static bool ValidateVolume(double volume)
        {
            // This is an exact key match with no tolerance, so 500.05 fails here although
            // GetSyringeID accepts it.
            return SyringeVolumeDiameter.Keys.Contains(volume);
        }

        /// <summary>
        /// Gets syringe inner dimaeter given syringe size
        /// </summary>
        /// <param name="volume">The volume.</param>
        public static double GetSyringeID(double volume)
        {
            foreach (var syringe in SyringeVolumeDiameter)
            {
                // A volume matches within 0.1 uL, and the first matching entry wins. Any other
                // volume gets the 500 uL diameter rather than an error.
                if (Math.Abs(syringe.Key - volume) <= SyringeIDPrecisionFactor)
                {
                    return syringe.Value;
                }
            }

            return DefaultSyringeDiameter;
        }

        /// <summary>
        /// Gets syringe size list given syringe inner diameter
        /// </summary>
        /// <param name="diameter">The diameter.</param>
        public static double GetVolume(double diameter)
        {
            foreach (var syringe in SyringeVolumeDiameter)
            {
                // The tolerance here is 0.1 mm. The closest table diameters, 1.03 and 1.457, are
                // about 0.43 mm apart, so at most one entry matches. An unmatched diameter gives
                // 500 uL.
                if (Math.Abs(syringe.Value - diameter) <= SyringeIDPrecisionFactor)
                {
                    System.Diagnostics.Trace.WriteLine("SyringeData::GetVolume - Returning Volume " + syringe.Key + " for diameter " + diameter);
                    return syringe.Key;
                }
            }

            return DefaultSyringeVolume;
        }

        /// <summary>
        /// Gets min flow rate for a given syringe size
        /// Depending on syringe type and instrument type,
        /// this limit may be different
        /// </summary>
        public static double GetMinFlowRate(double volume, bool isMerkur)
        {
            // volume is not used. Only isMerkur decides between 0.5 and 0.001.
            if (isMerkur)
            {
                return 0.5;
            }
            
            return 0.001;
        }

        /// <summary>
        /// Gets max flow rate for a given syringe size
        /// </summary>
        public static double GetMaxFlowRate(double volume)
        {
            // The limit is the volume's number itself: a 250 uL syringe gives 250.
            return volume;
        }
    }
}
