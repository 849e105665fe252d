using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
  /// <summary>
  /// Data model of RTSInstance
  /// </summary>
  [Serializable]
  [DataContract]
  public class GlutamateRTSInstanceEventData : QUASANIXEventData
  {
    #region Properties

    /// <summary>
    /// Type of detector to use
    /// </summary>
    [DataMember]
    public Int32 DetectorType { get; set; }

    /// <summary>
    /// Activation method to use
    /// </summary>
    [DataMember]
    public Int32 ActivationType { get; set; }

    /// <summary>
    /// Isolation window width
    /// </summary>
    [DataMember]
    public float IsolationWidth { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// Override Equals Function
    /// </summary>
    /// <param name="obj">
    /// <see cref="Object"/>
    /// </param>
    /// <returns>
    /// <see cref="Boolean" />
    /// </returns>
    public override bool Equals( object obj )
    {
      // Null or any other type compares unequal.
      var other = obj as GlutamateRTSInstanceEventData;

      //If instance is null this is false.
      if ( other == null )
      {
        return false;
      }

      // Each check runs only while all earlier fields matched, so the first difference decides the
      // result.
      var areEqual = true;

      if ( areEqual && this.DetectorType != other.DetectorType )
      {
        areEqual = false;
      }

      if ( areEqual && this.ActivationType != other.ActivationType )
      {
        areEqual = false;
      }

      // Exact float comparison on the isolation width.
      if ( areEqual && this.IsolationWidth != other.IsolationWidth )
      {
        areEqual = false;
      }

      return areEqual;
    }

    /// <summary>
    /// Override GetHashCode Function
    /// </summary>
    /// <returns>
    /// <see cref="Int32"/>
    /// </returns>
    public override int GetHashCode()
    {
      // Combines the same three fields Equals compares, so equal instances hash alike. Each step
      // is h*397 XOR field, e.g. 0*397^3 = 3, then 3*397^5 = 1188.
      var hashCode = 0;

      hashCode = hashCode * 397 ^ this.DetectorType.GetHashCode();
      hashCode = hashCode * 397 ^ this.ActivationType.GetHashCode();
      hashCode = hashCode * 397 ^ this.IsolationWidth.GetHashCode();

      return hashCode;
    }

    #endregion

  }
}
