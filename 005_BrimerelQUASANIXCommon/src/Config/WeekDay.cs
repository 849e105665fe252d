/*
 * Days numbered from Sunday (0) to Saturday (6), matching System.DayOfWeek, with Daily added as 7.
 */
namespace Brimerel.QUASANIX.Common.Config
{
    public enum WeekDay
    {
        Sunday = 0,

        Monday = 1,

        Tuesday = 2,

        Wednesday = 3,

        Thursday = 4,

        Friday = 5,

        Saturday = 6,

        Daily = 7
    }
}
