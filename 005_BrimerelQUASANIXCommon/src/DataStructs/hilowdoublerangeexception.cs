using System;

namespace Brimerel.QUASANIX.Common.DataStructs
{
  /// <summary>
  /// Exception class for Hi Low numeric values
  /// </summary>
  public class HiLowDoubleRangeException : Exception
  {
    /// <summary>
    /// Basic constructor.
    /// </summary>
    public HiLowDoubleRangeException( string message )
      : base( message )
    {
    }

    /// <summary>
    /// Basic constructor with inner exception...
    /// </summary>
    public HiLowDoubleRangeException(string message, Exception innerException)
      : base(message, innerException)
    {
    }
  }
}
