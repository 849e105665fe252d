using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
  /// <summary>
  /// Data model of the modification command
  /// </summary>
  [Serializable]
  [DataContract]
  public class GlutamateModificationEventData : QUASANIXEventData
  {
    #region Properties
    
    /// <summary>
    /// One letter code of the amino acid this modification affects (uppercase)
    /// </summary>
    [DataMember]
    public String Name { get; set; }

    /// <summary>
    /// All possible sites for this modification stored as an uppercase string
    /// <remarks>within the string their are no double characters</remarks>
    /// </summary>
    [DataMember]
    public String Sites { get; set; }

    /// <summary>
    /// The monoisotopic mass of the modification.
    /// </summary>
    [DataMember]
    public Double Mass { get; set; }

    /// <summary>
    /// The neutral loss in the fragment.
    /// </summary>
    [DataMember]
    public Double FragNeutralLoss { get; set; }
    #endregion
  }
}
