namespace Brimerel.QUASANIX.Common.DataStructs
{
  /// <summary>
  /// A generic Range Validator
  /// </summary>
  public class RangeValidator
  {
    /// <summary>
    /// the implemented low range
    /// </summary>
    private double _low;

    /// <summary>
    /// the implemented high range
    /// </summary>
    private double _high;

    /// <summary>
    /// ctor using int range to populate with
    /// </summary>
    public RangeValidator( HiLowIntRange range)
    {
      // A null range throws a NullReferenceException here; the bounds are not checked for low
      // above high.
      _low = range.Low;
      _high = range.High;
    }

    /// <summary>
    /// ctor using double range to populate with
    /// </summary>
    public RangeValidator( HiLowDoubleRange range)
    {
      _low = range.Low;
      _high = range.High;
    }

    /// <summary>
    /// ctor using low and high doubles
    /// </summary>
    public RangeValidator( double low, double high)
    {
      _low = low;
      _high = high;
    }

    /// <summary>
    /// Check validity of a double range...
    /// </summary>
    /// <param name="range">the range to test</param>
    /// <returns>true or false</returns>
    public bool IsValid( HiLowDoubleRange range)
    {
      // Only the ends are checked, which covers the whole range since bounds are inclusive.
      return ( this.IsValid( range.Low ) && this.IsValid( range.High ));
    }

    /// <summary>
    /// Check validity of a int range...
    /// </summary>
    /// <param name="range">the range to test</param>
    /// <returns>true or false</returns>
    public bool IsValid( HiLowIntRange range)
    {
      return ( this.IsValid( range.Low ) && this.IsValid( range.High ));
    }

    /// <summary>
    /// Provides whether or not the double value is IsValid
    /// </summary>
    /// <param name="value">The value to check</param>
    /// <returns>bool (yes/no)</returns>
    public bool IsValid( double value)
    {
      // Both bounds inclusive; NaN always fails because every comparison with it is false.
      return ( value >= _low && value<= _high );
    }

    /// <summary>
    /// Provides whether or not the int value is IsValid
    /// </summary>
    /// <param name="value">The value to check</param>
    /// <returns>bool (yes/no)</returns>
    public bool IsValid( int value)
    {
      // Compared against the exact bounds, so with low 1.5 the value 1 fails.
      return ( value >= _low && value <= _high );
    }

    /// <summary>
    /// Provides the actual low value of the range
    /// </summary>
    public double Low
    {
      get { return _low; }
    }

    /// <summary>
    /// Provides the actual high value of the range
    /// </summary>
    public double High
    {
      get { return _high; }
    }

    /// <summary>
    /// ToString implementation
    /// </summary>
    /// <returns>string</returns>
    public override string ToString()
    {
      return string.Format( "({0} to {1})", _low, _high );
    }
  }
}
