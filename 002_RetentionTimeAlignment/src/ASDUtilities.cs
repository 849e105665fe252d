/*
 * Maps instrument settings onto the Glutamate enums used by AlignmentScanDefinition, from two
 * sources: raw method bytes and Common Core scan-filter enums. The activation, analyzer and
 * polarity method converters cast the byte into the matching Config enum before switching, while
 * the MS order one switches on the raw number. The ConvertTo functions switch on the Common Core
 * enums directly. Every function is stateless and standalone. Activation, polarity and MS order
 * throw ArgumentException on any value they don't map, while both analyzer functions fall back to
 * Astral instead.
 */
using System;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Glutamate;
using BrimerelFisher.CommonCore.Data.FilterEnums;
using ActivationType = Brimerel.QUASANIX.Glutamate.ActivationType;
using MSOrderType = Brimerel.QUASANIX.Glutamate.MSOrderType;

namespace RetentionTimeAlignment
{
    /// <summary>
    /// Utility methods for converting method settings and Common Core scan filter values into the Glutamate types used by AlignmentScanDefinition
    /// </summary>
    public static class ASDUtilities
    {
        /// <summary>
        /// Enum.ToObject boxes the byte as eActivationType even when no member has that value, so
        /// an unmapped byte drops out of the switch and reaches the throw. The message then shows
        /// the member name, or the bare number if the value is undefined.
        /// </summary>
        public static ActivationType ConvertMethodToGlutamateActivationType(byte act_type) 
        {
			object parse_act = Enum.ToObject(typeof(eActivationType), act_type);
            if (parse_act is eActivationType t)
            {
                // Could immediately use the results of conversions on eActivationType result, but let's be safe-ish with exception
                switch (t)
                {
                    // HCD gives HCD_ETD and CID gives CAD_HCD, the same pairing the Common Core
                    // activation converter below uses.
                    case eActivationType.HCD:
                        return ActivationType.HCD_ETD;
                    case eActivationType.CID:
                        return ActivationType.CAD_HCD;
                }
            }
            throw new System.ArgumentException(string.Format("Unknown activation type {0}, can't convert to Glutamate.ActType", parse_act));
        }

        /// <summary>
        /// Unlike the polarity and activation converters this never throws: any byte that isn't LT,
        /// FT or TOF takes the Astral fallback after the switch.
        /// </summary>
        public static MZAnalyzer ConvertMethodToGlutamateAnalyzer(byte analyzer_type)
        {
            object parse_analyzer = Enum.ToObject(typeof(eAnalyzer), analyzer_type);
			if (parse_analyzer is eAnalyzer a)
            {
                switch (a)
                {
                    case eAnalyzer.eAnalyzer_LT:
                        return MZAnalyzer.Trap;
                    case eAnalyzer.eAnalyzer_FT:
                        return MZAnalyzer.Orbitrap;
                    case eAnalyzer.eAnalyzer_TOF:
                        return MZAnalyzer.Astral;
                }
            }

            return MZAnalyzer.Astral;
        }

        /// <summary>
        /// Throws ArgumentException for any byte that is not Positive or Negative in ePolarity.
        /// </summary>
        public static Polarity ConvertMethodToGlutamatePolarity(byte polarity_type)
        {
            // As with activation, the enum cast accepts any byte, so the switch alone decides
            // which values pass.
            object parse_polarity = Enum.ToObject(typeof(ePolarity), polarity_type);
			if (parse_polarity is ePolarity p)
            {
                switch (p)
                {
                    case ePolarity.Positive:
                        return Polarity.Pos;
                    case ePolarity.Negative:
                        return Polarity.Neg;
                }
            }
            throw new System.ArgumentException(string.Format("Unknown polarity type {0}, can't convert to Glutamate.Polarity", parse_polarity));
        }

        /// <summary>
        /// Reads the order straight from the byte with no enum cast: 1 to 4 map to MS1 to MS4, and
        /// anything else, including 0, throws.
        /// </summary>
        public static MSOrderType ConvertMethodToGlutamateMSOrderType(byte order_type)
        {
            switch (order_type)
            {
                case 1:
                    return MSOrderType.MS1;
                case 2:
                    return MSOrderType.MS2;
                case 3:
                    return MSOrderType.MS3;
                case 4:
                    return MSOrderType.MS4;
            }
            throw new System.ArgumentException(string.Format("Unknown MS Order type {0}, can't convert to Glutamate.MSOrderType", order_type));
        }

        /// <summary>
        /// Common Core counterpart of the method-byte activation converter with the same pairing;
        /// any other Common Core activation value throws.
        /// </summary>
        public static ActivationType ConvertToGlutamateActivationType(BrimerelFisher.CommonCore.Data.FilterEnums.ActivationType cc_act_type)
        {
            switch (cc_act_type)
            {
                case BrimerelFisher.CommonCore.Data.FilterEnums.ActivationType.CollisionInducedDissociation:
                    return ActivationType.CAD_HCD;
                case BrimerelFisher.CommonCore.Data.FilterEnums.ActivationType.HigherEnergyCollisionalDissociation:
                    return ActivationType.HCD_ETD;
            }
            throw new System.ArgumentException(string.Format("Unknown activation type {0}, can't convert to Glutamate.ActType", cc_act_type));
        }

        public static MZAnalyzer ConvertToGlutamateAnalyzer(MassAnalyzerType cc_analyzer_type)
        {
            switch (cc_analyzer_type)
            {
                case MassAnalyzerType.MassAnalyzerITMS:
                    return MZAnalyzer.Trap;
                case MassAnalyzerType.MassAnalyzerFTMS:
                    return MZAnalyzer.Orbitrap;
                // ITMS and FTMS are the only types with their own result; TQMS, TOFMS and any
                // other analyzer all map to Astral, so this never throws.
                case MassAnalyzerType.MassAnalyzerTQMS:
                case MassAnalyzerType.MassAnalyzerTOFMS:
                default:
                    return MZAnalyzer.Astral;
            }
        }

        public static Polarity ConvertToGlutamatePolarity(PolarityType cc_polarity_type)
        {
            switch (cc_polarity_type)
            {
                case PolarityType.Positive:
                    return Polarity.Pos;
                case PolarityType.Negative:
                    return Polarity.Neg;
            }
            throw new System.ArgumentException(string.Format("Unknown polarity type {0}, can't convert to Glutamate.Polarity", cc_polarity_type));
        }

        /// <summary>
        /// Any is passed through as Any, a case the method-byte converter cannot produce because it
        /// only maps the numbers 1 to 4.
        /// </summary>
        public static MSOrderType ConvertToGlutamateMSOrderType(BrimerelFisher.CommonCore.Data.FilterEnums.MSOrderType cc_order_type)
        {
            switch (cc_order_type)
            {
                case BrimerelFisher.CommonCore.Data.FilterEnums.MSOrderType.Ms:
                    return MSOrderType.MS1;
                case BrimerelFisher.CommonCore.Data.FilterEnums.MSOrderType.Ms2:
                    return MSOrderType.MS2;
                case BrimerelFisher.CommonCore.Data.FilterEnums.MSOrderType.Ms3:
                    return MSOrderType.MS3;
                case BrimerelFisher.CommonCore.Data.FilterEnums.MSOrderType.Ms4:
                    return MSOrderType.MS4;
                case BrimerelFisher.CommonCore.Data.FilterEnums.MSOrderType.Any:
                    return MSOrderType.Any;
            }
            throw new System.ArgumentException(string.Format("Unknown MS Order type {0}, can't convert to Glutamate.MSOrderType", cc_order_type));
        }
    }
}
