using System;
using System.Xml.Serialization;

namespace Brimerel.QUASANIX.Common.DataStructs
{
  /// <summary>
  /// Encapsulates a HexValue
  /// </summary>
  public class HexValue
  {
    /// <summary>
    /// Gets or sets the value of this instance in hexadecimal format.
    /// </summary>
    [XmlText]
    public string Value
    {
      // Always eight upper-case digits with a 0x prefix, e.g. 255 is "0x000000FF".
      get { return string.Format( "0x{0}", UIntValue.ToString( "X8" ) );}
      set
      {
        try
        {
          // Convert.ToUInt32 with base 16 accepts an optional 0x prefix; null, empty or values
          // above 32 bits all end in the same exception.
          UIntValue = ( System.Convert.ToUInt32( value.Trim(), 16 ) );
        }
        catch
        {
          throw new Exception( string.Format( "Hex value {0} is not valid", value ) );
        }
      }
    }

    /// <summary>
    /// Gets or sets the machine value.
    /// </summary>
    /// <value>The uint value.</value>
    [XmlIgnore]
    public uint UIntValue { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="HexValue"/> class.
    /// </summary>
    public HexValue()
    {
      UIntValue = 0;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="HexValue"/> class.
    /// </summary>
    /// <param name="str">The hexadecimal string.</param>
    public HexValue(string str)
    {
      this.Value = str;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="HexValue"/> class.
    /// </summary>
    /// <param name="n">An unsigned integer value.</param>
    public HexValue(uint n)
    {
      this.UIntValue = n;
    }

    /// <summary>
    /// Implements the operator +.
    /// </summary>
    /// <param name="h1">One <see cref="HexValue"/>.</param>
    /// <param name="h2">A second <see cref="HexValue"/>.</param>
    /// <returns>
    /// The result of the operator.
    /// </returns>
    public static HexValue operator + (HexValue h1, HexValue h2)
    {
      // The sum is unchecked and wraps past 0xFFFFFFFF, e.g. 0xFFFFFFFF + 1 gives 0.
      return new HexValue(h1.UIntValue + h2.UIntValue);
    }

    /// <summary>
    /// Converts a hex string representation into an unsigned integer value.
    /// </summary>
    /// <param name="s">
    /// The string to convert. May start with "0x" or "0X" optionally to specify the format.
    /// </param>
    /// <returns>
    /// The unsigned integer representation of the given hex string.
    /// </returns>
    public static uint StringToUInt( string s )
    {
      try
      {
        if ( !string.IsNullOrEmpty( s ) )
          return System.Convert.ToUInt32( s.Trim(), 16 );
      } catch {}

      // Null, empty, malformed and overflowing input all give 0, so 0 cannot tell a failure from a
      // real zero.
      return 0;
    }    
  }
}
