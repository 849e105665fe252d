namespace Brimerel.QUASANIX.Common.Config
{
    //***************************************************
    //***** Add all enum technology type here as per need
    //***************************************************
    public class SystemEnums
    {
        /// <summary>
        /// System parameter for +A weight
        /// </summary>
        public const string SysParam_PosGainA = "PosGainA";

        /// <summary>
        /// System parameter for +B weight
        /// </summary>
        public const string SysParam_PosGainB = "PosGainB";

        /// <summary>
        /// System parameter for -A weight
        /// </summary>
        public const string SysParam_NegGainA = "NegGainA";

        /// <summary>
        /// System parameter for -B weight
        /// </summary>
        public const string SysParam_NegGainB = "NegGainB";
    }
}
