using System;
using System.Text;
using BrimerelFisher.CommonCore.Data.Interfaces;
using Brimerel.QUASANIX.Glutamate;  // MSOrderType, ActivationType, MZAnalyzer, Polarity
using Brimerel.QUASANIX.Common.SignalProcessing;
using Google.FlatBuffers;
using RTSerialization;
using Brimerel.QUASANIX.Common.Config;

namespace RetentionTimeAlignment
{
    /// <summary>
    /// This class defines mass spec experiment conditions to be used when comparing scans for alignment. 
    /// </summary>
    public class AlignmentScanDefinition
    {
        //
        // For MS1 scans, we don't care really about mst these parameters
        // Set them all to default values
        private const MSOrderType MS1_ORDER_TYPE = MSOrderType.MS1;
        /// <summary>
        /// MS1 scans always carry these placeholder values, whichever constructor builds them, so
        /// two MS1 definitions compare equal in Equals regardless of activation settings.
        /// </summary>
        private const ActivationType MS1_ACTIVATION_TYPE = ActivationType.HCD_ETD;
        private const float MS1_PRECURSOR_MASS = 0.0f;
        private const float MS1_ACTIVATION_ENERGY = 0.0f;
        private const float MS1_ISOLATION_WIDTH = 0.0f;
        
        // Comparison tolerance for two numbers to be considered equal
        private const double COMPARISON_TOLERANCE = 0.001;

        // The order in the MS experiment
        public MSOrderType MSOrder { get; set; }

        // The mass analyzer type, i.e. Trap vs Orbitrap
        public MZAnalyzer Analyzer { get; set; }

        // Activation type, i.e. HCD vs CID
        public ActivationType ActivationType { get; set; }

        // Scan polarity, i.e. Neg vs Pos
        public Polarity Polarity { get; set; }

        /// <summary>
        /// Collision energy of the first activation. It is 0 for MS1.
        /// </summary>
        public float ActivationEnergy { get; set; }

        // Precursor m/z selection target, if any
        public float PrecursorMz { get; set; }

        // Isolation window for precursor mass targeting
        public float IsolationWidth { get; set; }

        // First (minimum) mass range of the data from the Scan Filter
        public float FirstMass { get; set; }
        // Last (maximum) inclusive mass of the data in the Scan Filter
        public float LastMass { get; set; }

        // Regularized "standarized" masses as defined by the control parameters
        public float RegularizedFirstMass { get; set; }
        /// <summary>
        /// Both regularized values are recomputed by SetRegularizedMasses whenever the control
        /// parameters are applied. They are not part of Equals, GetHashCode or the flatbuffer.
        /// </summary>
        public float RegularizedLastMass { get; set; }

        // Field asymmetry compensation voltage
        public float FAIMSCV { get; set; }

        /// <summary>
        /// Text of the raw-file filter. The IScanFilter, flatbuffer and copy constructors set it,
        /// and Equals ignores it, so definitions with different filter text can still
        /// compare equal.
        /// </summary>
        public string ScanFilter { get; set; } = string.Empty;


        #region METHODS

        // Set up a regularized first and last mass extent according to control parameters
        public void SetRegularizedMasses(ControlParams control_params)
        {
            // Both extents snap to the same ExtractStepSizeDa grid, so definitions with slightly
            // different FirstMass or LastMass can share one regularized range.
            RegularizedFirstMass = Utilities.GetStandardizedMassExtent(FirstMass, control_params.ExtractStepSizeDa);
            RegularizedLastMass = Utilities.GetStandardizedMassExtent(LastMass, control_params.ExtractStepSizeDa);
        }

        /// <summary>
        /// Tab-separated single line for logging. The values are converted with ToString before
        /// formatting, so the numeric format specifiers in the templates have no effect on the
        /// output.
        /// </summary>
        public override string ToString()
        {
            StringBuilder strB = new StringBuilder();
            strB.Append(string.Format("\tScan Filter {0}", ScanFilter));
            strB.Append(string.Format("\tMS Order {0}", MSOrder.ToString()));
            strB.Append(string.Format("\tAnalyzer {0}", Analyzer.ToString()));
            strB.Append(string.Format("\tActivationType {0}", ActivationType.ToString()));
            strB.Append(string.Format("\tPolarity {0}", Polarity.ToString()));
            strB.Append(string.Format("\tPrecursorMz {0:.4f}", PrecursorMz.ToString()));
            strB.Append(string.Format("\tActivationEnergy {0:.2f}", ActivationEnergy.ToString()));
            strB.Append(string.Format("\tIsolationWidth {0:.2f}", IsolationWidth.ToString()));
            strB.Append(string.Format("\tFirstMass {0:.4f}", FirstMass.ToString()));
            strB.Append(string.Format("\tLastMass {0:.4f}", LastMass.ToString()));
            strB.Append(string.Format("\tFAIMS CV {0:2f}", FAIMSCV.ToString()));

            return strB.ToString();
        }

        /// <summary>
        /// The argument order must match the FBAlignmentScanDefinition schema field order.
        /// ScanFilter is written as a string, but the regularized masses are not stored and are
        /// rebuilt on read.
        /// </summary>
        public Offset<FBAlignmentScanDefinition> GetFlatBuffer(FlatBufferBuilder builder)
        {
            Offset<FBAlignmentScanDefinition> fbuff = FBAlignmentScanDefinition.CreateFBAlignmentScanDefinition(
                    builder,
                    MSOrder,
                    Analyzer,
                    ActivationType,
                    Polarity,
                    ActivationEnergy,
                    PrecursorMz,
                    IsolationWidth,
                    FirstMass,
                    LastMass,
                    builder.CreateString(ScanFilter),
                    FAIMSCV);

            return fbuff ;
        }
        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Reads only the first mass range, first compensation voltage, and first activation,
        /// energy, precursor and isolation width. Any further ones in the filter are ignored.
        /// </summary>
        public AlignmentScanDefinition(IScanFilter filter, ControlParams control_params)
        {
            MSOrder = ASDUtilities.ConvertToGlutamateMSOrderType(filter.MSOrder);
            Analyzer = ASDUtilities.ConvertToGlutamateAnalyzer(filter.MassAnalyzer);
            Polarity = ASDUtilities.ConvertToGlutamatePolarity(filter.Polarity);
            var range = filter.GetMassRange(0);  // For now, only use the first mass range

            FirstMass = (float)range.Low;
            LastMass = (float)range.High;
            ScanFilter = filter.ToString();

            // Filters without FAIMS report 0 compensation voltages, so 0 is stored as the "no
            // FAIMS" value.
            FAIMSCV = filter.CompensationVoltageCount == 0 ? 0.0f : (float)filter.CompensationVoltageValue(0);

            // This needs FirstMass and LastMass to be set first, because the regularized extents
            // are derived from them.
            SetRegularizedMasses(control_params);

            if (MSOrder == MSOrderType.MS1)
            {
                ActivationType = MS1_ACTIVATION_TYPE; // In an MS1 scan, the activation type is undefined but we have to choose something
                ActivationEnergy = MS1_ACTIVATION_ENERGY;
                PrecursorMz = MS1_PRECURSOR_MASS;
                IsolationWidth = MS1_ISOLATION_WIDTH;
            }
            else
            {
                // The MS1 branch uses the placeholders instead, because an MS1 filter has no
                // activation to read at index 0.
                ActivationType = ASDUtilities.ConvertToGlutamateActivationType(filter.GetActivation(0)); // For now, only retrieve the first activation type
                ActivationEnergy = (float)filter.GetEnergy(0);
                PrecursorMz = (float)filter.GetMass(0);
                IsolationWidth = (float)filter.GetIsolationWidth(0);
            }
        }

        //MS1
        public AlignmentScanDefinition(MZAnalyzer analyzer, Polarity polarity, float first_mass, float last_mass, float faims_cv, ControlParams control_params)
        {
            // Used for MS1 only. The order is forced to MS1 and all activation fields get the MS1
            // placeholders.
            MSOrder = MS1_ORDER_TYPE;
            Analyzer = analyzer;
            ActivationType = MS1_ACTIVATION_TYPE;
            Polarity = polarity;
            ActivationEnergy = MS1_ACTIVATION_ENERGY;
            PrecursorMz = MS1_PRECURSOR_MASS;
            IsolationWidth = MS1_ISOLATION_WIDTH;
            FirstMass = first_mass;
            LastMass = last_mass;
            FAIMSCV = faims_cv;
            SetRegularizedMasses(control_params);
        }

        //MS2/MS3
        public AlignmentScanDefinition
            (
            MSOrderType ms_order, 
            MZAnalyzer analyzer,
            ActivationType activation_type, 
            Polarity polarity, 
            float activation_energy,  
            float precursor_mz, 
            float isolation_width, 
            float first_mass, 
            float last_mass, 
            float faims_cv, 
            ControlParams control_params
            )
        {
            // The caller's values are used as given. Passing MS1 here does not apply the MS1
            // placeholders, so Equals could then differ from a definition built with the MS1
            // constructor.
            MSOrder = ms_order;
            Analyzer = analyzer;
            ActivationType = activation_type;
            Polarity = polarity;
            ActivationEnergy = activation_energy;
            PrecursorMz = precursor_mz;
            IsolationWidth = isolation_width;
            FirstMass = first_mass;
            LastMass = last_mass;
            FAIMSCV = faims_cv;
            SetRegularizedMasses(control_params);
        }

        // Flatbuffer reader
        public AlignmentScanDefinition(FBAlignmentScanDefinition scan_def, ControlParams control_params)
        {
            MSOrder = scan_def.MsOrder;
            Analyzer = scan_def.Analyzer;
            ActivationType = scan_def.ActivationType;
            Polarity = scan_def.Polarity;
            ActivationEnergy = scan_def.ActivationEnergy;
            PrecursorMz = scan_def.PrecursorMz;
            IsolationWidth = scan_def.IsolationWidth;
            FirstMass = scan_def.FirstMass;
            LastMass = scan_def.LastMass;
            FAIMSCV = scan_def.FaimsCv;
            ScanFilter = scan_def.ScanFilter ?? string.Empty;
            SetRegularizedMasses(control_params);
        }

        // Copy Constructor
        public AlignmentScanDefinition(AlignmentScanDefinition rhs)
        {
            // Copies the regularized masses as they are instead of recomputing them, so the copy
            // keeps the source's step size.
            MSOrder = rhs.MSOrder;
            Analyzer = rhs.Analyzer;
            ActivationType = rhs.ActivationType;
            Polarity = rhs.Polarity;
            ActivationEnergy = rhs.ActivationEnergy;
            PrecursorMz = rhs.PrecursorMz;
            IsolationWidth = rhs.IsolationWidth;
            FirstMass = rhs.FirstMass;
            LastMass = rhs.LastMass;
            RegularizedFirstMass = rhs.RegularizedFirstMass;
            RegularizedLastMass = rhs.RegularizedLastMass;
            ScanFilter = rhs.ScanFilter;
            FAIMSCV = rhs.FAIMSCV;
        }
        #endregion

        #region OPERATIONS

        /// <summary>
        /// Null-safe: two nulls are equal, and a single null is unequal, without calling Equals on
        /// null.
        /// </summary>
        public static Boolean operator ==(AlignmentScanDefinition a1, AlignmentScanDefinition a2)
        {
            if (ReferenceEquals(a1, null))
            {
                return ReferenceEquals(a2, null);
            }
            return a1.Equals(a2);
        }

        public static Boolean operator !=(AlignmentScanDefinition a1, AlignmentScanDefinition a2)
        {
            return !(a1 == a2);
        }

        /// <summary>
        /// Enums must match exactly, and floats must agree within 0.001. This tolerance applies to
        /// energy, precursor, mass range, isolation width and FAIMS CV.
        /// </summary>
        public override Boolean Equals(System.Object obj)
        {
            if (ReferenceEquals(obj, null) || GetType() != obj.GetType())
            {
                return false;
            }

            AlignmentScanDefinition p = (AlignmentScanDefinition)obj;
            return (MSOrder == p.MSOrder)
                        && (Analyzer == p.Analyzer)
                        && (ActivationType == p.ActivationType)
                        && (Polarity == p.Polarity)
                        && (Utilities.NearlyEqual((double)ActivationEnergy, (double)p.ActivationEnergy, COMPARISON_TOLERANCE))
                        && (Utilities.NearlyEqual((double)PrecursorMz, (double)p.PrecursorMz, COMPARISON_TOLERANCE))
                        && (Utilities.NearlyEqual((double)FirstMass, (double)p.FirstMass, COMPARISON_TOLERANCE))
                        && (Utilities.NearlyEqual((double)LastMass, (double)p.LastMass, COMPARISON_TOLERANCE))
                        && (Utilities.NearlyEqual((double)IsolationWidth, (double)p.IsolationWidth, COMPARISON_TOLERANCE))
                        && (Utilities.NearlyEqual((double)FAIMSCV, (double)p.FAIMSCV, COMPARISON_TOLERANCE));
        }

        /// <summary>
        /// Hashes only the exactly compared enums, since Equals uses a tolerance on the floats:
        /// values such as 500.0 and 500.0005 are Equal and hash the same.
        /// </summary>
        public override int GetHashCode()
        {
            return MSOrder.GetHashCode()
                ^ Analyzer.GetHashCode()
                ^ ActivationType.GetHashCode()
                ^ Polarity.GetHashCode();
        }
        #endregion
    }
}
