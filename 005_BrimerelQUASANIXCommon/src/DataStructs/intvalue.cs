using System;
using System.Globalization;
using System.Xml.Serialization;

namespace Brimerel.QUASANIX.Common.DataStructs
{
  /// <summary>
  /// Encapsulates an integer value.
  /// </summary>
  public class IntValue
  {
    /// <summary>
    /// Gets or sets the value of this instance in decimal string format.
    /// </summary>
    [XmlText]
    public string Value
    {
      get { return string.Format( "{0}", IntegerValue.ToString("G", CultureInfo.InvariantCulture) );}
      set
      {
        try
        {
          // NumberStyles.Integer allows surrounding whitespace and a leading sign only; overflow
          // also lands in the catch.
          IntegerValue = int.Parse( value, System.Globalization.NumberStyles.Integer, CultureInfo.InvariantCulture );
        }
        catch
        {
          throw new Exception( string.Format( "Integer value {0} is not valid", value ) );
        }
      }

    }

    /// <summary>
    /// Gets or sets the machine value.
    /// </summary>
    /// <value>The int value.</value>
    [XmlIgnore]
    public int IntegerValue { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="IntValue"/> class. 
    /// </summary>
    public IntValue()
    {
      IntegerValue = 0;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="IntValue"/> class. 
    /// </summary>
    /// <param name="n">The n.</param>
    public IntValue( int n)
    {
      IntegerValue = n;
    }

    /// <summary>
    /// Implements the operator +.
    /// </summary>
    /// <param name="n1">One <see cref="IntValue"/>.</param>
    /// <param name="n2">A second <see cref="IntValue"/>.</param>
    /// <returns> 
    /// The result of the operator.
    /// </returns>
    public static IntValue operator + (IntValue n1, IntValue n2)
    {
      // The sum is unchecked and wraps on overflow.
      return new IntValue(n1.IntegerValue + n2.IntegerValue);
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents this instance.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      return Value;
    }
  }
}
