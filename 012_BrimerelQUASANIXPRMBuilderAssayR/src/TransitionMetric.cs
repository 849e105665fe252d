using Accord.Math;
using Brimerel.QUASANIX.Common.SignalProcessing;


namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    /// <summary>
    /// This class encodes a mapping that can be used to access information about a specific transition that was extracted.
    /// </summary>
    public class TransitionMetric : IDeepCloneable<TransitionMetric>
    {
        /// <summary>
        /// The score is computed once here and doesn't change. For example, a correlation of 0.9
        /// and an area of 1000 give a score of 900.
        /// </summary>
        public TransitionMetric(Transition trans, double corr, double area, double signal_to_background, double rel_area,
            double full_width_sec, double rt_min)
        {
            Transition = trans;

            CorrToMedian = corr;

            SignalToBackground = signal_to_background;

            Area = area;

            Score = corr * area;

            RelArea = rel_area;

            FullWidthSec = full_width_sec;

            RetentionTimeMin = rt_min;

            // A new metric starts as not good. DeepClone copies the flag over after construction.
            IsGood = false;
        }

        public TransitionMetric DeepClone()
        {
            // The transition is deep cloned, but since Transition.DeepClone shares its arrays, the
            // raw traces are still shared.
            return new TransitionMetric(Transition.DeepClone(), this.CorrToMedian, this.Area, this.SignalToBackground,
                this.RelArea, this.FullWidthSec, this.RetentionTimeMin)
            {
                IsGood = this.IsGood
            };
        }

        object IDeepCloneable.DeepClone()
        {
            return DeepClone();
        }

        /// <summary>
        /// The relevant transition info
        /// </summary>
        public Transition Transition { get; set; }

        /// <summary>
        /// The product of the correlation and the area
        /// </summary>
        public double Score { get; }

        /// <summary>
        /// The raw area (no other metrics or calculations)
        /// It is calculated by taking the (x_n - x_n-1) * abs((x_n + x_n-1)/2 - baseline), where baseline is the min of the median and fit baseline
        /// this is from Skyline
        /// </summary>
        public double Area { get; }

        /// <summary>
        /// Returns the correlation value of this transition
        /// </summary>
        public double CorrToMedian { get; }

        /// <summary>
        /// Returns the signal to background, defined as the area raw area of the feature/area of the background
        /// Background is taken from skyline to calculate baseline.  Baseline is the minimum value of the linear
        /// regression fit and the median values
        /// </summary>
        public double SignalToBackground { get; }

        /// <summary>
        /// Returns the area scaled to the largest area for any transition measured
        /// </summary>
        public double RelArea { get; }

        /// <summary>
        /// The width of the peak
        /// </summary>
        public double FullWidthSec { get; }

        /// <summary>
        /// The RT value of the peak
        /// </summary>
        public double RetentionTimeMin { get; }

        /// <summary>
        /// Identifies if the transition is flagged as good according to the rules set by the user on the GUI
        /// </summary>
        public bool IsGood { get; set; }
    }
}
