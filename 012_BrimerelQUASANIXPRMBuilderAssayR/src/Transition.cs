using System;
using System.Linq;
using Accord.Math;

using Brimerel.QUASANIX.Common.SignalProcessing;
using Brimerel.QUASANIX.PRMBuilder.Common;

using System.Collections.Generic;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    public class Transition : IDeepCloneable<Transition>
    {
        public Transition DeepClone()
        {
            // The raw arrays are passed as they are, so the clone shares RawTimesMin and
            // RawIntensities with the original. Also, the value passed in is the ProductMz at the
            // time of cloning, so any earlier shift is already included.
            return new Transition(FileName, CompoundName, PrecursorMz, PrecursorZ, this.IsotopeLabelType.ToString(),
                Protein, ProductMz, FragmentIon, ProductZ, RetentionTimeMin, Area, Height, Background, ShapeCorr, RawTimesMin, RawIntensities, FWHMSec, TMTModType
                , FAIMSCV, ProteinLocator, PeptideLocator, TransitionLocator);
        }

        object IDeepCloneable.DeepClone()
        {
            return DeepClone();
        }

        static Dictionary<string, IsotopeLabelType> ISOTOPE_LABEL_TYPE_CVERT = new Dictionary<string, IsotopeLabelType>()
        {
            {"heavy", IsotopeLabelType.Heavy },
            {"light", IsotopeLabelType.Light }

        };

        /// <summary>
        /// Identifies if the heavy or light version ofRP peptides is being used, these can be converted
        /// throught ConvertToLightIsotope
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        IsotopeLabelType ConvertIsotopeLabelType(string str)
        {
            // The lookup ignores case. Any label other than heavy or light, including an empty
            // one, becomes Light.
            str = str.ToLower();

            if (!ISOTOPE_LABEL_TYPE_CVERT.ContainsKey(str))
            {
                return IsotopeLabelType.Light;
            }

            return ISOTOPE_LABEL_TYPE_CVERT[str];
        }

        public Transition(string file_name, string compound_name, double precursor_mz, int precursor_z, string isotope_label_type, string protein,
            double product_mz, string fragment_ion, int product_z, double retention_time_min, double area, double height, double background, double shape_corr, double[] raw_times_min,
            double[] raw_intensities, double fwhm_sec, ModificationUtils.ModType tmt_mod_type, double faims_cv,
            string protein_locator, string peptide_locator, string transition_locator)
        {
            FileName = file_name;
            CompoundName = compound_name;
            PrecursorMz = precursor_mz;
            PrecursorZ = precursor_z;
            IsotopeLabelType = ConvertIsotopeLabelType(isotope_label_type);
            Protein = protein;
            ProductMz = product_mz;
            FragmentIon = fragment_ion;
            ProductZ = product_z;
            RetentionTimeMin = retention_time_min;
            Area = area;
            Height = height;
            Background = background;
            ShapeCorr = shape_corr;
            RawTimesMin = raw_times_min;
            RawIntensities = raw_intensities;
            FWHMSec = fwhm_sec;
            // HasTMT is true only for TMTpro or TMT6. Every other type leaves it false.
            HasTMT = (tmt_mod_type == ModificationUtils.ModType.TMTpro) || (tmt_mod_type == ModificationUtils.ModType.TMT6);//this is for backwards compatibility
            TMTModType = tmt_mod_type;
            FAIMSCV = faims_cv;
            ProteinLocator = protein_locator;
            PeptideLocator = peptide_locator;
            TransitionLocator = transition_locator;

            // This is a case-sensitive substring test on the fragment name.
            IsPrecursorTransition = FragmentIon.Contains("precursor");
        }

        /// <summary>
        /// If there are y-ions than the product m/z is adjusted by the modification m/z so that DDA/PRM can properly extract
        /// </summary>
        /// <param name="modification_mass"></param>
        public void ConvertToLightIsotope(double modification_mass)
        {
            // Any fragment name that contains 'y' is shifted, not only y ions.
            if (FragmentIon.Contains('y'))
            {
                // The mass shift is divided by the charge to get an m/z shift, with the charge
                // clamped to at least 1. For example, 8.0142 at charge 2 lowers ProductMz by
                // 4.0071. Each call shifts it again.
                ProductMz -= (modification_mass / Math.Max(1, ProductZ));
            }
        }

        /// <summary>
        /// Name of the file for refinement.
        /// </summary>
        public string FileName { get; }

        /// <summary>
        /// Name of the compound, which is the peptide sequence minus modifications
        /// </summary>
        /// <returns></returns>
        public string CompoundName { get; }

        /// <summary>
        /// The precursor m/z value
        /// </summary>
        public double PrecursorMz { get; }

        /// <summary>
        /// The precursor charge state
        /// </summary>
        public int PrecursorZ { get; }

        /// <summary>
        /// The isotope type of the peptide, this is a holdover from when Label Free was used.  This holdover can be used
        /// if we want to enable isotope usage at a different date
        /// </summary>
        public IsotopeLabelType IsotopeLabelType { get; }

        /// <summary>
        /// The name of the protein.  NOTE: THIS IS CURRENTLY A LIST.  THIS IS A HOLDOVER FROM LABEL FREE THAT IS CURRENTLY NOT USED IN RP EXPERIMENTS
        /// </summary>
        public string Protein { get; }

        /// <summary>
        /// The product m/z value.  If Y type ions are used this CAN be changed, it will be changed with m/z value from modifications to properly select DDA features
        /// </summary>
        public double ProductMz { get; private set; }

        /// <summary>
        /// The fragment ion type, this currently only works with y style fragment ions, other type's aren't supported (though we only pull out DDA ions that are y type)
        /// </summary>
        public string FragmentIon { get; }

        /// <summary>
        /// The product charge state
        /// </summary>
        public int ProductZ { get; }

        /// <summary>
        /// The RT seen in the extraction
        /// </summary>
        public double RetentionTimeMin { get; }

        /// <summary>
        /// The area of the extraction
        /// </summary>
        public double Area { get; }

        /// <summary>
        /// The height of the extraction, NOTE: Height = Max(Raw_Intensities) - Background
        /// </summary>
        public double Height { get; } //Height = Max(Raw_Intensities) - Background

        /// <summary>
        /// The median of the XICs
        /// </summary>
        public double Background { get; }

        /// <summary>
        /// This is a holdover from RL and only works in a single injection.  We are not using this for RP
        /// it could induce bias if we use it to select DDA ions
        /// </summary>
        public double ShapeCorr { get; }

        /// <summary>
        /// The raw RT values from the extraction
        /// </summary>
        public double[] RawTimesMin { get; }

        /// <summary>
        /// The raw values of the extraction
        /// </summary>
        public double[] RawIntensities { get; }

        /// <summary>
        /// The FWHM of the feature if is was directed fit by a Gaussian.
        /// </summary>
        public double FWHMSec { get; }

        /// <summary>
        /// If the transition has any V shpaed TMT modification, this accounts for backwards compatibility with TMTPro fragment features
        /// </summary>
        public bool HasTMT { get; }

        /// <summary>
        /// A more informative version of HasTMT, it has TMT6 or TMT10 (TMT Pro)
        /// </summary>
        public ModificationUtils.ModType TMTModType { get; }

        /// <summary>
        /// The FAIMS CV, this is 0 if FAIMS is not enabled
        /// </summary>
        public double FAIMSCV { get; }

        /// <summary>
        /// The protein locator (protein index in fasta currently)
        /// </summary>
        public string ProteinLocator { get; }

        /// <summary>
        /// The peptide locator (index location in fasta file)
        /// </summary>
        public string PeptideLocator { get; }

        /// <summary>
        /// The transition locator, locates which transition is being used, a base transition will be _0, the first heavy channel _1 and so forth
        /// </summary>
        public string TransitionLocator { get; }

        /// <summary>
        /// If we are looking at the monoisotopic precursor
        /// </summary>
        public bool IsPrecursorTransition { get; }

        public static bool operator ==(Transition a1, Transition a2)
        {
            if (a1 is null)
            {
                return a2 is null;
            }

            return a1.Equals(a2);
        }

        public static bool operator !=(Transition a1, Transition a2)
        {
            return !(a1 == a2);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            Transition other = (Transition)obj;

            // Protein and the locators are left out of equality, and the raw arrays are compared
            // only by length. GetHashCode uses the same fields in the same way.
            return FileName == other.FileName &&
                CompoundName == other.CompoundName &&
                Utilities.NearlyEqual(PrecursorMz, other.PrecursorMz, 1e-12) &&
                PrecursorZ == other.PrecursorZ &&
                Utilities.NearlyEqual(ProductMz, other.ProductMz, 1e-12) &&
                FragmentIon == other.FragmentIon &&
                ProductZ == other.ProductZ &&
                Utilities.NearlyEqual(RetentionTimeMin, other.RetentionTimeMin, 1e-12) &&
                Utilities.NearlyEqual(Area, other.Area, 1e-12) &&
                Utilities.NearlyEqual(Height, other.Height, 1e-12) &&
                Utilities.NearlyEqual(Background, other.Background, 1e-12) &&
                Utilities.NearlyEqual(ShapeCorr, other.ShapeCorr, 1e-12) &&
                RawTimesMin.Length == other.RawTimesMin.Length &&
                RawIntensities.Length == other.RawIntensities.Length &&
                Utilities.NearlyEqual(FWHMSec, other.FWHMSec, 1e-12) &&
                HasTMT == other.HasTMT &&
                TMTModType == other.TMTModType &&
                Utilities.NearlyEqual(FAIMSCV, other.FAIMSCV, 1e-12);
        }

        public override int GetHashCode()
        {
            return FileName.GetHashCode() ^ CompoundName.GetHashCode() ^
                PrecursorMz.GetHashCode() ^
                PrecursorZ.GetHashCode() ^
                ProductMz.GetHashCode() ^
                FragmentIon.GetHashCode() ^
                ProductZ.GetHashCode() ^
                RetentionTimeMin.GetHashCode() ^
                Area.GetHashCode() ^
                Height.GetHashCode() ^
                Background.GetHashCode() ^
                ShapeCorr.GetHashCode() ^ RawTimesMin.Length.GetHashCode() ^
                RawIntensities.Length.GetHashCode() ^
                FWHMSec.GetHashCode() ^
                HasTMT.GetHashCode() ^
                TMTModType.GetHashCode() ^
                FAIMSCV.GetHashCode();
        }
    }
}
