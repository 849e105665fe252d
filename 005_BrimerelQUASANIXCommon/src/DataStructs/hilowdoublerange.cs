using System;
using System.Globalization;

namespace Brimerel.QUASANIX.Common.DataStructs
{
  /// <summary>
  /// Just a simple container for a low and high value.
  /// Each value has modifiers to make it easier to map to XML attributes.
  /// </summary>
  public class HiLowDoubleRange
  {
    /// <summary>High value in range.</summary>
    private double _High;

    /// <summary>Low value in range.</summary>
    private double _Low;

    /// <summary>
    /// Basic constructors.
    /// </summary>
    public HiLowDoubleRange()
    {
    }

    /// <summary>
    /// Basic constructors.
    /// </summary>
    /// <param name="low">Set the low value.</param>
    /// <param name="high">Set the high value.</param>
    public HiLowDoubleRange( double low, double high )
    {
      _Low = low;
      _High = high;
    }

    /// <summary>
    /// Set or Get the high value of the range.
    /// </summary>
    public double High
    {
      get
      {
        return _High;
      }
      set
      {
        _High = value;
      }
    }

    /// <summary>
    /// Set or Get the low value of the range.
    /// </summary>
    public double Low
    {
      get
      {
        return _Low;
      }
      set
      {
        _Low = value;
      }
    }

    /// <summary>
    /// Provides a string representation of the range
    /// </summary>
    /// <returns>string</returns>
    public override string ToString()
    {
      return ToString( null );
    }

    /// <summary>
    /// Provides a string representation of the range
    /// </summary>
    /// <param name="format">format t use for conversion</param>
    /// <returns>string</returns>
    public string ToString( String format )
    {
      // Equal ends print as one number, so "5" rather than "5-5", which Parse reads back as a
      // single value.
      if ( _Low == _High )
      {
        return _Low.ToString(format);
      }
      return ( _Low.ToString( format ) + "-" + _High.ToString( format ) );
    }

    /// <summary>
    /// Parse a string to a HiLowNumericRange.
    /// If the string is not a HiLowNumericRange, an exception is thrown
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static HiLowDoubleRange Parse( string str )
    {
      if ( str != null )
      {
        // The separator search starts at index 1 so a leading minus on the low value is not taken
        // as the separator; "-5-3" splits into -5 and 3.
        string instr = str.Trim();

        // Find the seperator character.
        int indexOfSeparator = instr.IndexOf( '-', 1 );
        HiLowDoubleRange nRangeToReturn = new HiLowDoubleRange();

        // No dash after the first character: a single value, as ToString writes equal ends.
        if ( indexOfSeparator <= 0 && !double.TryParse( instr, NumberStyles.Float, CultureInfo.InvariantCulture, out _ ) )
        {
          throw new HiLowDoubleRangeException( string.Format(
            "{0} does not fit the correct format for Hi Low Numeric Range, cannot proceed with current operation.",
            str ) );
        }
        // The end check uses the untrimmed length, so with trailing spaces a trimmed string ending
        // in a dash passes here and fails in double.Parse.
        if ( indexOfSeparator > 0 && indexOfSeparator < str.Length-1 )
        {
          // Split up the string.
          string sLow = instr.Substring( 0, indexOfSeparator );
          string sHigh = instr.Substring( indexOfSeparator + 1, instr.Length - indexOfSeparator - 1 );

          double nLow = double.Parse( sLow, CultureInfo.InvariantCulture );
          double nHigh = double.Parse( sHigh, CultureInfo.InvariantCulture );

          // Low must be strictly lower than high; "3-3" and "5-2" both throw.
          if ( nLow < nHigh )
          {
            nRangeToReturn.Low = nLow;
            nRangeToReturn.High = nHigh;
          }
          else
          {
            throw new HiLowDoubleRangeException( "The second value must be higher than the first." );
          }
        }
        else
        {
          // A single value; a dash as the last character fails to parse here.
          nRangeToReturn.Low = double.Parse( instr, CultureInfo.InvariantCulture );
          nRangeToReturn.High = nRangeToReturn.Low;
        }
        return nRangeToReturn;
      }
      // A null input throws the range exception with an empty value in the message.
      throw new HiLowDoubleRangeException(String.Format("{0} does not fit the correct format for Hi Low Numeric Range, cannot proceed with current operation.", str));
    }
    /// <summary>
    /// Check double range value with & without seperator.
    /// </summary>
    /// <param name="value">string</param>
    /// <returns>string</returns>
    public static string ReplaceDashWithto(string value)
    {
      try
      {
        HiLowDoubleRange nRangeToReturn;
        // When parsing fails, the text is split on the dash as written, with no numeric check,
        // e.g. "a-b" gives "a to b".
        if (!TryParse(value, out nRangeToReturn))
        {
          if (value != null && value.Length > 2)
          {

            string instr = value.Trim();


            // Find the seperator character.
            int indexOfSeparator = instr.IndexOf('-', 1);
            if (indexOfSeparator > 0 && indexOfSeparator < value.Length - 1)
            {

              // Split up the string.
              string sLow = instr.Substring(0, indexOfSeparator);
              string sHigh = instr.Substring(indexOfSeparator + 1, instr.Length - indexOfSeparator - 1);
              return sLow + " to " + sHigh;

            }
          }
        }
        // Reached also when TryParse failed and no split applied; range is null then, and the
        // catch below handles the exception.
        return nRangeToReturn.Low.ToString() + " to " + nRangeToReturn.High.ToString();
      }
      catch
      {
        // A null input throws again here, since null has no ToString.
        return value.ToString();
      }

    }

    /// <summary>
    /// Parse a string into a range, but return false if fails rather than throw an Exception.
    /// </summary>
    /// <param name="str">The string to parse.</param>
    /// <param name="range">Return out parameter v alid only if non-exception is returned.</param>
    /// <returns>true - successful, false - failed to parse don't use Range.</returns>
    public static bool TryParse( string str, out HiLowDoubleRange range )
    {
      try
      {
        // Every exception, including format and overflow errors from the number parsers, becomes a
        // false result with a null range.
        range = Parse( str );
        return true;
      }
      catch ( Exception )
      {
        range = null;
        return false;
      }
    }
  }
}
