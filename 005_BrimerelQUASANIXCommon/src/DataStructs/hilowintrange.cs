using System;
using System.Globalization;

namespace Brimerel.QUASANIX.Common.DataStructs
{
  /// <summary>
  /// Just a simple container for a low and high integer value.
  /// Each value has modifiers to make it easier to map to XML attributes.
  /// </summary>
  public class HiLowIntRange
  {
    /// <summary>High value in range.</summary>
    private int _High;

    /// <summary>Low value in range.</summary>
    private int _Low;

    /// <summary>
    /// Basic constructors.
    /// </summary>
    public HiLowIntRange()
    {
    }

    /// <summary>
    /// Basic constructors.
    /// </summary>
    /// <param name="low">Set the low value.</param>
    /// <param name="high">Set the high value.</param>
    public HiLowIntRange( int low, int high )
    {
      _Low = low;
      _High = high;
    }

    /// <summary>
    /// Set or Get the high value of the range.
    /// </summary>
    public int High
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
    public int Low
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
    /// Provides a string representation of the range with formatting
    /// </summary>
    /// <returns>string</returns>
    public string ToString( String format )
    {
      if ( _Low == _High )
      {
        return _Low.ToString(format);
      }
      return (_Low.ToString(format) + "-" + _High.ToString(format));
    }

    /// <summary>
    /// Parse a string into a range, but return false if fails rather than throw an Exception.
    /// </summary>
    /// <param name="str">The string to parse.</param>
    /// <param name="range">Return out parameter v alid only if non-exception is returned.</param>
    /// <returns>true - successful, false - failed to parse don't use Range.</returns>
    public static bool TryParse( string str, out HiLowIntRange range )
    {
      try
      {
        range = Parse( str );
        return true;
      }
      catch ( Exception )
      {
        range = null;
        return false;
      }
    }

    /// <summary>
    /// Parse a string to a HiLowNumericRange.
    /// If the string is not a HiLowNumericRange, an exception is thrown
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static HiLowIntRange Parse( string str )
    {
      if ( str != null )
      {
        string instr = str.Trim();

        // Find the seperator character.
        int indexOfSeperator = instr.IndexOf( '-', 1 );
        HiLowIntRange nRangeToReturn = new HiLowIntRange();
        // Unlike the double version, a dash-free string falls through to a single-value parse, so
        // "7" gives 7-7.
        if ( indexOfSeperator > 0 && indexOfSeperator < str.Length-1 )
        {
          // Split up the string.
          string sLow = instr.Substring( 0, indexOfSeperator );
          string sHigh = instr.Substring( indexOfSeperator + 1, instr.Length - indexOfSeperator - 1 );

          // Whitespace around the dash is accepted by int.Parse, so "1 - 5" parses.
          int nLow = int.Parse( sLow, CultureInfo.InvariantCulture );
          int nHigh = int.Parse( sHigh, CultureInfo.InvariantCulture );

          // Low must be strictly lower than high; equal ends such as "4-4" throw.
          if ( nLow < nHigh )
          {
            nRangeToReturn.Low = nLow;
            nRangeToReturn.High = nHigh;
          }
          else
          {
            // Throws a plain Exception, not HiLowDoubleRangeException, so callers cannot catch by
            // that type.
            throw new Exception( "First value cannot be higher than the second." );
          }
        }
        else
        {
          // Also reached when the dash is the last character, where int.Parse fails on the
          // trailing dash.
          nRangeToReturn.Low = int.Parse( instr, CultureInfo.InvariantCulture );
          nRangeToReturn.High = nRangeToReturn.Low;
        }
        return nRangeToReturn;
      }
      throw new Exception( String.Format( "{0} does not fit the correct format for Hi Low Numeric Range", str ) );
    }
  }
}
