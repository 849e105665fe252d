/*
 * Translates a numeric MS order code, and CommonCore filter enums for activation, analyzer,
 * polarity and MS order, into the matching Glutamate enum values. Each converter handles a fixed
 * set of inputs. Anything else throws ArgumentException naming the unhandled value, so callers
 * never receive a fallback value.
 */
using System;
using Brimerel.QUASANIX.Glutamate;
using BrimerelFisher.CommonCore.Data;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public static class GlutamateToBrimerelUtilities
    {
        /// <summary>
        /// Only the codes 1 to 4 are accepted, mapped to MS1 through MS4; 0 and anything above 4
        /// throw.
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
                default:
                    // The exception message names the rejected code.
                    throw new ArgumentException(string.Format("Unknown MS Order type {0}, can't convert to Glutamate.MSOrderType", order_type));
            }
        }
        /// <summary>
        /// Only two activation types are handled: CollisionInducedDissociation gives CAD_HCD and
        /// HigherEnergyCollisionalDissociation gives HCD_ETD. Every other CommonCore activation
        /// type throws.
        /// </summary>
        public static ActivationType ConvertToGlutamateActivationType(BrimerelFisher.CommonCore.Data.FilterEnums.ActivationType cc_act_type)
        {
            switch (cc_act_type)
            {
                case BrimerelFisher.CommonCore.Data.FilterEnums.ActivationType.CollisionInducedDissociation:
                    return ActivationType.CAD_HCD;
                case BrimerelFisher.CommonCore.Data.FilterEnums.ActivationType.HigherEnergyCollisionalDissociation:
                    return ActivationType.HCD_ETD;
                default:
                    throw new ArgumentException(string.Format("Unknown activation type {0}, can't convert to Glutamate.ActType", cc_act_type));
            }
        }
        /// <summary>
        /// ITMS analyzers map to Trap and FTMS analyzers map to Orbitrap; any other analyzer type
        /// throws.
        /// </summary>
        public static MZAnalyzer ConvertToGlutamateAnalyzer(BrimerelFisher.CommonCore.Data.FilterEnums.MassAnalyzerType cc_analyzer_type)
        {
            switch (cc_analyzer_type)
            {
                case BrimerelFisher.CommonCore.Data.FilterEnums.MassAnalyzerType.MassAnalyzerITMS:
                    return MZAnalyzer.Trap;
                case BrimerelFisher.CommonCore.Data.FilterEnums.MassAnalyzerType.MassAnalyzerFTMS:
                    return MZAnalyzer.Orbitrap;
                default:
                    throw new ArgumentException(string.Format("Unknown analyzer type {0}, can't convert to Glutmate.MZAnalyzer", cc_analyzer_type));
            }
        }
        /// <summary>
        /// Only Positive and Negative are mapped; any other polarity value throws.
        /// </summary>
        public static Polarity ConvertToGlutamatePolarity(BrimerelFisher.CommonCore.Data.FilterEnums.PolarityType cc_polarity_type)
        {
            switch (cc_polarity_type)
            {
                case BrimerelFisher.CommonCore.Data.FilterEnums.PolarityType.Positive:
                    return Polarity.Pos;
                case BrimerelFisher.CommonCore.Data.FilterEnums.PolarityType.Negative:
                    return Polarity.Neg;
                default:
                    throw new ArgumentException(string.Format("Unknown polarity type {0}, can't convert to Glutamate.Polarity", cc_polarity_type));
            }
        }
        /// <summary>
        /// Unlike the byte-based converter above, this one also passes Any through, so the two
        /// converters are not interchangeable when a filter uses the wildcard order.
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
                default:
                    throw new ArgumentException(string.Format("Unknown MS Order type {0}, can't convert to Glutamate.MSOrderType", cc_order_type));
            }
        }
    }
}
