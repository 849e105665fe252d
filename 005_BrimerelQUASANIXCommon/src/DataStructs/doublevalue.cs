using System;
using System.Globalization;
using System.Xml.Serialization;

namespace Brimerel.QUASANIX.Common.DataStructs
{
  /// <summary>
  /// Encapsulates a double value
  /// </summary>
  public class DoubleValue
  {
    /// <summary>
    /// Gets or sets the value of this instance as a round-trip string in invariant culture.
    /// </summary>
    [XmlText]
    public string Value
    {
      // Round-trip "r" format in invariant culture, so a value written to XML reads back as the
      // same double regardless of machine locale.
      get { return string.Format( "{0}", FloatValue.ToString("r", CultureInfo.InvariantCulture) );}
      set
      {
        try
        {
          // NumberStyles.Float allows exponent and sign but no thousands separators; a null input
          // throws, wrapped as a plain Exception.
          FloatValue = double.Parse( value, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture );
        }
        catch ( Exception exception )
        {
          throw new Exception( string.Format( "Double value {0} is not valid - {1}", value, exception.Message ) );
        }
      }
    }

    /// <summary>
    /// Gets or sets the machine value.
    /// </summary>
    /// <value>The double value.</value>
    [XmlIgnore]
    public double FloatValue { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="DoubleValue"/> class. 
    /// </summary>
    public DoubleValue()
    {
      FloatValue = 0;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DoubleValue"/> class. 
    /// </summary>
    /// <param name="d">The d value.</param>
    public DoubleValue( double d)
    {
      FloatValue = d;
    }

    /// <summary>
    /// Implements the operator +.
    /// </summary>
    /// <param name="d1">The d1.</param>
    /// <param name="d2">The d2.</param>
    /// <returns>The result of the operator.</returns>
    public static DoubleValue operator + (DoubleValue d1, DoubleValue d2)
    {
      // Either operand null throws a NullReferenceException.
      return new DoubleValue(d1.FloatValue + d2.FloatValue);
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents this instance.
    /// </summary>
    /// <returns> 
    /// A <see cref="System.String"/> that represents this instance.
    /// </returns>
    public override string ToString()
    {
      return Value;      
    }
  }
}
