using System;

namespace Brimerel.QUASANIX.Common.SystemData

{
    /// <summary>
    /// Peripheral status constant class
    /// </summary>
    public class PeriperalStatusConst
    {
        /// <summary>
        /// Maximum length of the Peripheral status value
        /// </summary>
        public const int MAX_STATUS_VALUE_LENGTH = 20;
    }
    /// <summary>
    /// Divert Valve Notfications
    /// </summary>
    public class DivertValveConstants
    {
        /// <summary>
        /// Common Attribute Name
        /// </summary>
        public const string Name = "name";

        /// <summary>
        /// Common Attribute Value
        /// </summary>
        public const string Value = "value";

        /// <summary>
        /// Value of the divert valve in A position
        /// </summary>
        public const string DivertValve_A_1 = "1.0";

        /// <summary>
        /// Value of the divert valve in B position
        /// </summary>
        public const string DivertValve_B_2 = "2.0";

        /// <summary>
        /// Value of the divert valve in a Load position
        /// </summary>
        public const string DivertValve_Load = "0.0";

        /// <summary>
        /// Value of the divert valve in a Inject position
        /// </summary>
        public const string DivertValve_Inject = "1.0";
    }
}
