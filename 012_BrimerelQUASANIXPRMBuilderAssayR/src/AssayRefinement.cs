/*
 * Declares a document-mode enum and two contracts: a precursor modification that exposes a
 * compound name and a heavy-isotope flag, and a histogram that holds a value range, axis and count
 * arrays, and step settings, with methods to initialize, add values and clear.
 */
using System.Collections.Generic;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public enum DocumentMode
    {
        Protein = 0,
        Molecule = 1,
    }

    #region Interfaces

    public partial interface IPrecursorMod
    {
        string CompoundName { get; }
        bool IsHeavyIsotope { get; }
    }

    public interface IHistogram
    {
        double MinValue { get; set; }
        double MaxValue { get; set; }

        double[] XAxis { get; set; }
        double[] Counts { get; set; }

        int NumSteps { get; set; }
        double StepSize { get; set; }
        void AddData(List<double> values);
        void AddDatum(double value);
        void Initialize(int numSteps, double minValue, double maxValue);
        void Clear();
    }

    #endregion
}
