using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.DataParams
{
    /// <summary>
    /// Defines a data parameter editor.
    /// </summary>
    public interface IDataParameterTypeEditor
    {
        /// <summary>
        /// Gets or sets the DefaultValue property.
        /// </summary>
        string DefaultValue { set; }

        /// <summary>
        /// Gets or sets the DisplayFormat property.
        /// </summary>
        string DisplayFormat { set; }

        /// <summary>
        /// Gets or sets the MaximumValue property.
        /// </summary>
        string MaximumValue { set; }

        /// <summary>
        /// Gets or sets the MinimumValue property.
        /// </summary>
        string MinimumValue { set; }

        /// <summary>
        /// Gets or sets the value list for value types that allow a list of discrete values.
        /// </summary>
        IReadOnlyList<ValueListValue> ValueList { set; }

        /// <summary>
        /// Gets or sets the DisplayName property.
        /// </summary>
        string DisplayName { set; }
    }
}
