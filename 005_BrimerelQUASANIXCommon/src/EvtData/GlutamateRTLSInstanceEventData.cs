using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
  /// <summary>
  /// Data model of RTLSInstance
  /// </summary>
  [Serializable]
  [DataContract]
  public class GlutamateRTLSInstanceEventData : QUASANIXEventData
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
    /// Mode to use (0-DDA, 1-HCD)
    /// </summary>
    [DataMember]
    public Int32 ActivationMode { get; set; }

    /// <summary>
    /// Activation energy array matching the ion types supported by the activation method
    /// </summary>
    [DataMember]
    public Double[] ActivationEnergy { get; set; }

    /// <summary>
    /// Polarity for which this instance is valid (2 means all polarities, 1 1+, -1 -)
    /// </summary>
    [DataMember]
    public Int32 Polarity { get; set; }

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
      var other = obj as GlutamateRTLSInstanceEventData;

      //If instance is null this is false.
      if ( other == null )
      {
        return false;
      }

      var areEqual = true;

      if ( areEqual && this.DetectorType != other.DetectorType )
      {
        areEqual = false;
      }

      if ( areEqual && this.ActivationType != other.ActivationType )
      {
        areEqual = false;
      }

      if ( areEqual && this.ActivationMode != other.ActivationMode )
      {
        areEqual = false;
      }

      // A null energy array on only one side makes the result unequal; two null arrays match.
      if ( areEqual && ( this.ActivationEnergy == null ) != ( other.ActivationEnergy == null ) )
      {
        areEqual = false;
      }

      if ( areEqual && this.ActivationEnergy != null && this.ActivationEnergy.Length != other.ActivationEnergy.Length )
      {
        areEqual = false;
      }

      // Element order matters and doubles are compared exactly.
      if ( areEqual && this.ActivationEnergy != null && !this.ActivationEnergy.SequenceEqual( other.ActivationEnergy ) )
      {
        areEqual = false;
      }

      if ( areEqual && this.Polarity != other.Polarity )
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
      var hashCode = 0;

      hashCode = hashCode * 397 ^ this.DetectorType.GetHashCode();
      hashCode = hashCode * 397 ^ this.ActivationType.GetHashCode();
      hashCode = hashCode * 397 ^ this.ActivationMode.GetHashCode();
      hashCode = hashCode * 397 ^ this.Polarity.GetHashCode();
      // The fixed constant is mixed in after the scalar fields, before the energy elements.
      hashCode = hashCode * 397 ^ 31337.GetHashCode();

      // add all subitems
      if ( this.ActivationEnergy != null )
      {
        // Energies are hashed in order, matching the order-sensitive comparison in Equals. A null
        // array adds nothing.
        foreach ( var energy in this.ActivationEnergy )
        {
          hashCode = hashCode * 397 ^ energy.GetHashCode();
        }
      }

      return hashCode;
    }

    #endregion

  }
}
