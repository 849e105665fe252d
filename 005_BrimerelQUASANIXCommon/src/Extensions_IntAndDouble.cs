/*
 * Report whether an int or double array holds any value more than once. Null input returns false,
 * and empty arrays do too, since they form no groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brimerel.QUASANIX.Common
{
    public class DoubleExtn
    {
        public static bool HasDuplicates(double[] array)
        {
            if (array == null || array.Length == 0)
                return false;

            // Example: {1.5, 2.0, 1.5} forms a group 1.5 of count two, so the list is non-empty
            // and the result is true.
            List<double> dups = (from double ce in array
                                 group ce by ce into @group
                                 where @group.Count() > 1
                                 select @group.Key).ToList();

            return dups.Count() > 0;
        }
    }

    public class IntExtn
    {
        public static bool HasDuplicates(int[] array)
        {
            if (array == null)
                return false;
            List<int> dups = (from int ce in array
                              group ce by ce into @group
                              where @group.Count() > 1
                              select @group.Key).ToList();
            return dups.Count() > 0;
        }
    }
}
