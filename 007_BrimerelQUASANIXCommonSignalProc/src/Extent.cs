/*
 * Closed numeric intervals for doubles and ints that store Min, Max, their difference as Range,
 * and a precomputed Center. Both kinds test overlap and membership with inclusive ends.
 */
namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public abstract class BaseExtent<T>
    {
        protected T _center;

        public BaseExtent()
        {
            // This constructor leaves Min, Max, Range and Center at default values with
            // IsInitialized false; Extent and ExtentInt both use the other constructor instead.
            IsInitialized = false;
        }
		
		public BaseExtent(T min, T max, T range)
		{
			Min = min;
			Max = max;
			Range = range;
            IsInitialized = true;
        }

        public bool IsInitialized { get; set; }

        public T Min { get; }

        public T Max { get; }

        public T Range { get; }

        public T Center
        {
            get
            {
                return _center;
            }
        }
    }

    public class Extent : BaseExtent<double>
	{
        public Extent(double min, double max)
            : base(min, max, max - min)
        {
            _center = (Min + Max) / 2.0;
        }

        public bool HasOverlap(Extent rhs)
		{
			// Intervals that only touch count as overlapping, e.g. [1,3] and [3,5].
			return ((Min >= rhs.Min) && (Min <= rhs.Max)) || ((rhs.Min >= Min) && (rhs.Min <= Max));
		}

		public bool InRange(double value)
		{
			return (value >= Min) && (value <= Max);
		}
	}

    public class ExtentInt : BaseExtent<int>
    {
        public ExtentInt(int min, int max)
            : base(min, max, max - min)
        {
            // Integer division truncates toward zero, so [3,6] has Center 4 and [−3,0] has Center
            // −1.
            _center = (Min + Max) / 2;
        }

        public bool HasOverlap(ExtentInt rhs)
        {
            return ((Min >= rhs.Min) && (Min <= rhs.Max)) || ((rhs.Min >= Min) && (rhs.Min <= Max));
        }

        public bool InRange(int value)
        {
            return (value >= Min) && (value <= Max);
        }
    }
}
