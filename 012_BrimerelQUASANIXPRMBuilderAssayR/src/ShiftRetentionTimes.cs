using System;
using System.IO;
using RetentionTimeAlignment;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    // if a Shiftset JSON is specified, parse it and create a core-C#
    // shiftset using the RTA logic.
    // Now, every time we call the GetShiftedRTMin() method we check to see if a Shiftset has
    // been specified, and if so we return the shifted retention time

    public class ShiftRetentionTimes
    {
        /// <summary>
        /// Stays null when no shiftset file is given, which makes retention times pass through
        /// unchanged.
        /// </summary>
        IntrafractionShiftSet _shiftset;
        
        public
        ShiftRetentionTimes(string shiftset_file_name)
        {
            // A null or empty name means no shifting; a name that does not exist on disk throws
            // instead of falling back.
            if (!string.IsNullOrEmpty(shiftset_file_name))
            {
                if (!File.Exists(shiftset_file_name))
                {
                    throw new System.ApplicationException(string.Format("File {0} does not exist", shiftset_file_name));
                }
                _shiftset = new IntrafractionShiftSet(shiftset_file_name);
            }
        }

        public
        double GetShiftedRTMin(double mz, double rt_min)
        {
            if (_shiftset == null) return rt_min;
            // The shiftset works in seconds, so minutes are converted in and back out. Example:
            // 12.5 min is sent as 750 s.
            return _shiftset.GetShiftedRTSec(mz, rt_min * 60) / 60;
        }
    }
}
