/*
 * Hours of the day as enum values, each with a Description attribute that holds a 12-hour label.
 */
using System.ComponentModel;

namespace Brimerel.QUASANIX.Common.Config
{
    public enum DayTime
    {
        /// <summary>
        /// Each later member is one more than the previous, so a member's number equals its hour on
        /// a 24-hour clock. For example, PM3 is 15 and PM11 is 23.
        /// </summary>
        [Description("12 AM")]
        AM12 = 0,
        [Description("1 AM")]
        AM1,
        [Description("2 AM")]
        AM2,
        [Description("3 AM")]
        AM3,
        [Description("4 AM")]
        AM4,
        [Description("5 AM")]
        AM5,
        [Description("6 AM")]
        AM6,
        [Description("7 AM")]
        AM7,
        [Description("8 AM")]
        AM8,
        [Description("9 AM")]
        AM9,
        [Description("10 AM")]
        AM10,
        [Description("11 AM")]
        AM11,
        /// <summary>
        /// Noon is PM12 with value 12, and midnight is AM12 with value 0, matching their 12-hour
        /// labels.
        /// </summary>
        [Description("12 PM")]
        PM12,
        [Description("1 PM")]
        PM1,
        [Description("2 PM")]
        PM2,
        [Description("3 PM")]
        PM3,
        [Description("4 PM")]
        PM4,
        [Description("5 PM")]
        PM5,
        [Description("6 PM")]
        PM6,
        [Description("7 PM")]
        PM7,
        [Description("8 PM")]
        PM8,
        [Description("9 PM")]
        PM9,
        [Description("10 PM")]
        PM10,
        [Description("11 PM")]
        PM11
    }
}
