using System.ComponentModel;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Defines the range types to use in the ion chromatogram event data.
    /// </summary>
    public enum RangeType
    {
        /// <summary>
        /// Range greater than.
        /// </summary>
        [Description("GT")]
        GT,

        /// <summary>
        /// Range greater or equal.
        /// </summary>
        [Description("GTE")]
        GTE,

        /// <summary>
        /// Range less than.
        /// </summary>
        [Description("LT")]
        LT,

        /// <summary>
        /// Range less or equal.
        /// </summary>
        [Description("LTE")]
        LTE,

        /// <summary>
        /// Range equal.
        /// </summary>
        [Description("EQ")]
        EQ,

        /// <summary>
        /// Range not equal.
        /// </summary>
        [Description("NE")]
        NE
    }
}
