using System;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.DataParams
{
    /// <summary>
    /// Defines a data parameter type.
    /// </summary>
    public interface IDataParameterType
    {
        /// <summary>
        /// Gets the DefaultValue property.
        /// </summary>
        string DefaultValue { get; }

        /// <summary>
        /// Gets the DisplayFormat property.
        /// </summary>
        string DisplayFormat { get; }

        /// <summary>
        /// Gets the DisplayName property.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Gets the Tooltip property.
        /// </summary>
        string Tooltip { get; }

        /// <summary>
        /// More detailed description of this parameter shown in the tooltip.
        /// </summary>
        string ExtendedTooltip { get; }

        /// <summary>
        /// Gets the MaximumValue property.
        /// </summary>
        string MaximumValue { get; }

        /// <summary>
        /// Gets minimum value.
        /// </summary>
        string MinimumValue { get; }

        /// <summary>
        /// Gets the Name property.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets step size.
        /// </summary>
        string StepSize { get; }

        /// <summary>
        /// Gets the Tag property.
        /// </summary>
        string Tag { get; }

        /// <summary>
        /// Gets the value list for value types that allow a list of discrete values.
        /// </summary>
        IReadOnlyList<ValueListValue> ValueList { get; }

        /// <summary>
        /// Gets the value list for string based value types with model representation.
        /// </summary>
        /// <remarks>For e.g.: vaporizer temperature. String representation is "On", model value is "1".</remarks>
        IReadOnlyList<int> ModelValueList { get; }

        /// <summary>
        /// Gets a list of synonyms that can be used in LUA scripts instead of the official values.
        /// </summary>
        IReadOnlyList<string> Synonyms { get; }

        /// <summary>
        /// Returns parsed minimum value or null if cannot be parsed.
        /// </summary>
        /// <typeparam name="T">Type of expected value.</typeparam>
        T GetMinimumValue<T>();

        /// <summary>
        /// Returns parsed maximum value or null if cannot be parsed.
        /// </summary>
        /// <typeparam name="T">Type of expected value.</typeparam>
        T GetMaximumValue<T>();

        /// <summary>
        /// Returns parsed step size or null if cannot be parsed.
        /// </summary>
        /// <typeparam name="T">Type of expected value.</typeparam>
        T GetStepSize<T>();

        /// <summary>
        /// Returns parsed default value or null if cannot be parsed.
        /// </summary>
        /// <typeparam name="T">Type of expected value.</typeparam>
        T GetDefaultValue<T>();

        /// <summary>
        /// Gets the default separator.
        /// </summary>
        string Separator { get; }
    }
}
