using Accord.Math;
using System;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public abstract partial class Histogram : IHistogram
    {
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public double[] XAxis { get; set; }
		public double[] PlotXAxis { get; set; }
		public double[] Counts { get; set; }
        public int NumSteps { get; set; }
        public double StepSize { get; set; }
        public bool Clamps { get; set; }
        public Histogram(bool clamps)
        {
            Clamps = clamps;
        }

        /// <summary>
        /// Counts is created here, so AddDatum fails until this has run. Derived classes set their
        /// axes before calling this.
        /// </summary>
        public virtual void Initialize(int numSteps, double minValue, double maxValue)
        {
            NumSteps = numSteps;
            MinValue = minValue;
            MaxValue = maxValue;
            Counts = Vector.Create(numSteps, 0.0);
        }

        public abstract void AddDatum(double value);

        public void AddData(List<double> values)
        {
            foreach (var value in values)
            {
                AddDatum(value);
            }
        }

        /// <summary>
        /// Zeros the counts but keeps the bin layout.
        /// </summary>
        public void Clear()
        {
            Matrix.Clear(Counts);
        }
    }

    public class HistogramLinear : Histogram
    {
        public HistogramLinear(bool clamps) : base(clamps) { }
        public HistogramLinear(int numSteps, double minValue, double maxValue, bool clamps = false) : base(clamps)
        {
            Initialize(numSteps, minValue, maxValue);
        }

        /// <summary>
        /// Example: 5 steps over 0..10 gives StepSize 2, XAxis 0,2,4,6,8 and PlotXAxis 1,3,5,7,9.
        /// </summary>
        public override void Initialize(int numSteps, double minValue, double maxValue)
        {
            StepSize = (maxValue - minValue) / numSteps;
            XAxis = new double[numSteps];
			PlotXAxis = new double[numSteps];
			MinValue = minValue;
            MaxValue = maxValue;
            for (int i = 0; i < numSteps; i++)
            {
                // first value is exactly the minimum, last value is 1 step less than the max
                XAxis[i] = MinValue + i * StepSize;
				// We want the x axis shifted forward half a step for plotting
				PlotXAxis[i] = MinValue + StepSize / 2.0 + i * StepSize;
			}
            base.Initialize(numSteps, minValue, maxValue);
        }
        
        public override void AddDatum(double value)
        {
            if (Counts == null)
            {
                throw new Exception("Histogram hasn't been initialized yet");
            }
            // The cast truncates toward zero, so a value less than one step below MinValue still
            // lands in bin 0. A value equal to MaxValue closes the last bin.
            int index = value == MaxValue ? NumSteps - 1 : (int)((value - MinValue) / StepSize);
            // With clamping, out-of-range values are counted in the first or last bin instead of
            // being discarded.
            index = Clamps ? Math.Max(0, Math.Min(NumSteps - 1, index)) : index;
            if (index >= 0 && index < NumSteps)
            {
                Counts[index]++;
            }
        }
    }
}
