using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.DataStructs
{
  /// <summary>
  /// Provides information on a parameter based on a RangeValidator
  /// </summary>
  public class ParameterInfo : System.ICloneable
  {
    /// <summary>
    /// The name...
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// The data field name.
    /// </summary>
    public string DataFieldName { get; set; }

    /// <summary>
    /// The default value.
    /// </summary>
    public string DefaultValue { get; set; }

    /// <summary>
    /// The min value.
    /// </summary>
    public double MinVal { get; set; }

    /// <summary>
    /// The max value.
    /// </summary>
    public double MaxVal { get; set; }

    /// <summary>
    /// The validator...
    /// </summary>
    public RangeValidator Validator { get; set; }

    /// <summary>
    /// Display name for the value.
    /// </summary>
    public string DisplayName { get; set; }

    /// <summary>
    /// Whether validation is enabled for the parameter
    /// </summary>
    public bool IsValidationEnabled { get; set; }

    /// <summary>
    /// Whether the parameter is a favorite
    /// </summary>
    public bool IsFavorite { get; set; }

    /// <summary>
    /// Overrides the default format on the parameter control, if set.
    /// </summary>
    public string DisplayFormat { get; set; }

    /// <summary>
    /// Provides a value list for specific parameters
    /// </summary>
    public List<string> ValueList { get; set; }

    /// <summary>
    /// Basic constructor
    /// </summary>
    public ParameterInfo()
    {
      // Validation is on by default; all other members keep their type defaults, so MinVal and
      // MaxVal start at 0.
      IsValidationEnabled = true;
    }

    /// <summary>
    /// Override of ICloneable interface
    /// </summary>
    /// <returns>object</returns>
    public object Clone()
    {
      // Shallow copy: the clone shares the Validator and the ValueList instances with the source.
      return this.MemberwiseClone();
    }

    /// <summary>
    /// ToString implementation
    /// </summary>
    /// <returns>string</returns>
    public override string ToString()
    {
      // Shows MinVal and MaxVal, not the validator's bounds; the two can differ.
      return string.Format( "({0} to {1})", MinVal, MaxVal );
    }
  }
}
