namespace Brimerel.QUASANIX.Glutamate.Core
{
  /// <summary>
  /// Unit for PrecursorMassTolerance. Amu is first, so it is the default value.
  /// </summary>
  public enum PrecursorMassToleranceType
  {
    /// <summary>
    /// amu
    /// </summary>
    Amu,

    /// <summary>
    /// mmu
    /// </summary>
    Mmu,

    /// <summary>
    /// parts per million
    /// </summary>
    Ppm
  }
}
