using System.Collections.Generic;
using System.Linq;
using Accord.Math;
using Accord.Statistics;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    /// <summary>
    /// TDIA precursor mod is to allow art light isotopes to be used as heavies
    /// to allow heavy isotope m/z to be used to render traces for peaks
    /// that occur in scans with apexs in the TDIA window
    /// </summary>
    public partial interface IPrecursorMod
    {

        /// <summary>
        /// Provides the [N, 2] pair of rt_min to m/z
        /// </summary>
        TDIAPrecursor TDIAPrecursor { get; set; }

        /// <summary>
        /// Extent of the isolation width for TDIA DDA runs for the light isotopes
        /// </summary>
        Extent IsolationWidthExtent { get; set; }

        /// <summary>
        /// Light Precursor Mod for TDIA processing requires the ability to update its name
        /// </summary>
        /// <param name="new_name"></param>
        void UpdateCompoundName(string new_name);

        /// <summary>
        /// Light Precursor Mod for TDIA processing requires the ability to convert to the light isotope for pooling
        /// </summary>
        /// <param name="modification_mass"></param>
        void ConvertToLightIsotope(double modification_mass);
    }

    /// <summary>
    /// Transitions with the same precursor Z and peptide name
    /// </summary>
    public class Precursor : IDeepCloneable<Precursor>, IDeepCloneable, IPrecursorMod
    {
        /// <summary>
        /// Starts dirty so the first read of MedianRTMin computes the median. AddTransition sets it
        /// dirty again.
        /// </summary>
        private bool _is_dirty = true;
        private double _rt_min;

        /// <summary>
        /// Margin in m/z added around the fragment m/z range by GetMinTransitionMz and
        /// GetMaxTransitionMz.
        /// </summary>
        private const double TRANS_BUFFER_MZ = 10.0;

        #region Serialized Properties

        public IsotopeLabelType IsotopeLabelType { get; private set; } = IsotopeLabelType.Light;

        // Compound name or peptide modified sequence
        public string CompoundName { get; private set; }

        // This is the m/z for adduct_primary: the monoisotopic mass / z + mass(adduct_primary)
        public double Mz { get; private set; }

        public int Z { get; }

        public double FAIMSCV { get; }

        // chromagrams per transition
        public double[,] MedianTrace { get; set; } = new double[0, 0];

        public int NumTimePoints { get; set; }

        public List<TransitionMetric> TransitionMetrics { get; set; }
        #endregion

        // All the transitions per this precursor
        public List<Transition> Transitions { get; }

        public TDIAPrecursor TDIAPrecursor { get; set; }

        public Extent IsolationWidthExtent { get; set; }

        /// <summary>
        /// NumTimePoints of -1 means no transition with data has been added yet.
        /// </summary>
        public Precursor(string name, double mz, int z, double faims_cv, IsotopeLabelType isotope_label_type)
        {
            CompoundName = name;
            Mz = mz;
            Z = z;
            FAIMSCV = faims_cv;
            IsotopeLabelType = isotope_label_type;
            Transitions = new List<Transition>();
            NumTimePoints = -1;
            TransitionMetrics = null;
        }

        /// <summary>
        /// Copies the scalar fields and rebuilds Transitions from the given metrics, keeping both
        /// lists in the same order. MedianTrace and TDIAPrecursor are shared by reference, not
        /// copied. IsolationWidthExtent is not copied.
        /// </summary>
        public Precursor(Precursor precursor, List<TransitionMetric> trans_and_metrics)
        {
            CompoundName = precursor.CompoundName;
            Mz = precursor.Mz;
            Z = precursor.Z;
            FAIMSCV = precursor.FAIMSCV;
            IsotopeLabelType = precursor.IsotopeLabelType;
            NumTimePoints = precursor.NumTimePoints;
            Transitions = trans_and_metrics.Select(x => x.Transition).ToList();
            TransitionMetrics = trans_and_metrics.Select(x => x).ToList();
            MedianTrace = precursor.MedianTrace;
            TDIAPrecursor = precursor.TDIAPrecursor;
        }

        #region Interfaces

        public Precursor DeepClone()
        {
            // Only the transition metrics are deep-cloned here.
            if (TransitionMetrics == null)
            {
                var clone = new Precursor(this, new List<TransitionMetric>()) { TransitionMetrics = null };
                clone.Transitions.AddRange(Transitions.Select(x => x.DeepClone()));
                return clone;
            }
            return new Precursor(this, TransitionMetrics.Select(x => x.DeepClone()).ToList());
        }

        object IDeepCloneable.DeepClone() => DeepClone();

        public void ConvertToLightIsotope(double modification_mass)
        {
            // modification means we need to divide by the charge
            Mz -= modification_mass / System.Math.Max(1, Z);
        }
        #endregion

        #region Properties

        public bool IsHeavyIsotope => IsotopeLabelType == IsotopeLabelType.Heavy; 

        public void UpdateCompoundName(string new_name) { CompoundName = new_name; }

        public string UniqueName => Report.CreatePrecursorName(CompoundName, Z, FAIMSCV, IsotopeLabelType);

        public string FileName => (Transitions.Count == 0) ? string.Empty : Transitions.First().FileName;

        public string Protein => (Transitions.Count == 0) ? string.Empty : Transitions.First().Protein;

        public double MedianRTMin
        {
            get
            {
                // The median is cached and recomputed only after the transition list changes.
                if (!_is_dirty) return _rt_min;

                var rts = Vector.Create(Transitions.Count, 0.0);
                for (int i = 0; i < Transitions.Count; ++i)
                {
                    rts[i] = Transitions[i].RetentionTimeMin;
                }
                // With no transitions the median is 0.
                _rt_min = (Transitions.Count > 0) ? rts.Median(inPlace: false) : 0.0;
                _is_dirty = false;

                return _rt_min;
            }
        }

        public double GetMinTransitionMz(double buffer = TRANS_BUFFER_MZ, bool round = true)
        {
            if (Transitions.Count == 0) throw new System.ApplicationException("There are no transitions to get a minimum m/z from");
            // For example, with a smallest ProductMz of 305.7 and a buffer of 10, the result is
            // floor(295.7) = 295.
            double mz = Transitions.Min(x => x.ProductMz) - buffer;
            if (round) mz = System.Math.Floor(mz);
            return mz;
        }

        public double GetMaxTransitionMz(double buffer = TRANS_BUFFER_MZ, bool round = true)
        {
            if (Transitions.Count == 0) throw new System.ApplicationException("There are no transitions to get a maximum m/z from");
            double mz = Transitions.Max(x => x.ProductMz) + buffer;
            if (round) mz = System.Math.Ceiling(mz);
            return mz;
        }
        #endregion

        /// <summary>
        /// This is pretty slow due to the table searching for current transitions
        /// </summary>
        /// <param name="transition"></param>
        public void AddTransition(Transition transition)
        {
            // The first transition that has data fixes NumTimePoints. GetChromatograms then
            // requires every transition to match that length.
            int num_raw_times = transition.RawIntensities.Length;

            // Let's just filter out the transitions without data 
            if (num_raw_times == 0)
            {
                return;
            }

            if (NumTimePoints < 0)
            {
                NumTimePoints = num_raw_times;
            }

            // The Any check is a linear scan, so adding n transitions costs O(n²).
            if (!Transitions.Any(x => x == transition))
            {
                Transitions.Add(transition);

                _is_dirty = true;
            }
        }

        /// <summary>
        /// Extract all the raw intensities in a [n x p] matrix
        /// where n = transitions, p = time points
        /// </summary>
        /// <returns></returns>
        public double[,] GetChromatograms()
        {
            // A precursor that never received a transition with data yields an empty 0x0 matrix.
            if (NumTimePoints < 0)
            {
                return Matrix.Create(0, 0, 0.0);
            }

            var chromatograms = Matrix.Create(Transitions.Count, NumTimePoints, 0.0);
            for (int i = 0; i < Transitions.Count; ++i)
            {
                Transition transition = Transitions.ElementAt(i);
                double[] raw_intensities = transition.RawIntensities;
                if (raw_intensities.Length != NumTimePoints)
                {
                    throw new System.ApplicationException($"{CompoundName} has a transition {transition.FragmentIon} with #points {raw_intensities.Length} " +
                        $"but expected {NumTimePoints} points");
                }
                chromatograms.SetRow(i, raw_intensities);
            }
            return chromatograms;
        }
    }
}
