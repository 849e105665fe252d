using System;
using System.Xml.Serialization;
using Brimerel.QUASANIX.Common.DataStructs;

namespace Brimerel.QUASANIX.Common.Devices
{
  /// <summary>
  /// Readback command with address and type.
  /// </summary>
  public class Readback
  {
    /// <summary>
    /// Readback param name.
    /// </summary>
    [XmlElement("NAME")]
    public string Name { get; set; }

    /// <summary>
    /// Command type, in same format as DSP board.
    /// </summary>
    [XmlElement("CMD_TYPE")]
    public HexValue CommandType { get; set; }

    /// <summary>
    /// Address, as 'native' address, e.g. SIO pin.
    /// </summary>
    [XmlElement("ADDRESS")]
    public HexValue Address { get; set; }

    /// <summary>
    /// Readback slope.
    /// </summary>
    [XmlElement("SLOPE")]
    public DoubleValue Slope { get; set; }

    /// <summary>
    /// Readback intercept.
    /// </summary>
    [XmlElement("INTERCEPT")]
    public DoubleValue Intercept { get; set; }

    /// <summary>
    /// Readback type, 0 for DSP, 0x10 for PPC.
    /// </summary>
    [XmlElement("TYPE")]
    public HexValue Type { get; set; }

    /// <summary>
    /// Construct class with default values.
    /// </summary>
    public Readback()
    {
      Name = "";
      CommandType = new HexValue( 0 );
      Address = new HexValue( 0 );
      Type = new HexValue( 0 );
      Slope = new DoubleValue( 0 );
      Intercept = new DoubleValue( 0 );
    }

    /// <summary>
    /// Get PPC address given board address.
    /// </summary>
    /// <param name="boardAddress">PPC board address.</param>
    /// <returns>PPC command address, as string.</returns>
    public string GetPPCAddress( uint boardAddress )
    {
      // Same layout as Output.GetPPCAddress: 0xF7 high byte, board in bits 16 and up, type low
      // byte in bits 8-15, address shifted left by 2; fields are not masked against each other.
      uint address = 0xF7000000;
      address |= (uint)(boardAddress << 16);
      address |= (uint)(Address.UIntValue << 2);
      address |= (uint)((Type.UIntValue & 0xFF) << 8);

      return string.Format( "0x{0}", address.ToString( "X8" ) );
    }
  }
}
