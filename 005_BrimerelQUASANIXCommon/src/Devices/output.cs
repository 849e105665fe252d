using System;
using System.Xml.Serialization;
using Brimerel.QUASANIX.Common.DataStructs;

namespace Brimerel.QUASANIX.Common.Devices
{
  /// <summary>
  /// Output command with address and output type.
  /// </summary>
  public class Output
  {
    /// <summary>
    /// Output param name.
    /// </summary>
    [XmlElement("NAME")]
    public string Name { get; set; }

    /// <summary>
    /// Command type to use when updating this output, in same format as DSP board.
    /// </summary>
    [XmlElement("CMD_TYPE")]
    public HexValue CommandType { get; set; }

    /// <summary>
    /// Address, as 'native' address, e.g. SIO pin.
    /// </summary>
    [XmlElement("ADDRESS")]
    public HexValue Address { get; set; }

    /// <summary>
    /// Minimum value.
    /// </summary>
    [XmlElement("MIN")]
    public DoubleValue Min { get; set; }

    /// <summary>
    /// Maximum value.
    /// </summary>
    [XmlElement("MAX")]
    public DoubleValue Max { get; set; }

    /// <summary>
    /// Output slope.
    /// </summary>
    [XmlElement("SLOPE")]
    public DoubleValue Slope { get; set; }

    /// <summary>
    /// Output intercept.
    /// </summary>
    [XmlElement("INTERCEPT")]
    public DoubleValue Intercept { get; set; }

    /// <summary>
    /// Output type, 0 for DSP, 0x10 for PPC.
    /// </summary>
    [XmlElement("TYPE")]
    public HexValue Type { get; set; }

    /// <summary>
    /// Initial value when created.
    /// </summary>
    [XmlElement("INIT_VALUE")]
    public DoubleValue InitValue { get; set; }

    /// <summary>
    /// Construct class with default values.
    /// </summary>
    public Output()
    {
      Name = "";
      CommandType = new HexValue( 0 );
      Address = new HexValue( 0 );
      Type = new HexValue( 0 );
      Min = new DoubleValue( 0 );
      Max = new DoubleValue( 0 );
      Slope = new DoubleValue( 0 );
      Intercept = new DoubleValue( 0 );
      InitValue = new DoubleValue( 0 );
    }

    /// <summary>
    /// Get PPC address given board address.
    /// </summary>
    /// <param name="boardAddress">PPC board address.</param>
    /// <returns>PPC command address, as string.</returns>
    public string GetPPCAddress( uint boardAddress )
    {
      // Fixed high byte 0xF7; board address goes in bits 16 and up, type low byte in bits 8-15,
      // native address shifted left by 2. Example: board 1, address 3, type 0x10 gives 0xF701100C.
      uint address = 0xF7000000;
      // Fields are OR-ed without masking, so a board address above 0xFF or an address above 0x3F
      // spills into neighbouring fields.
      address |= (uint)(boardAddress << 16);
      address |= (uint)(Address.UIntValue << 2);
      address |= (uint)((Type.UIntValue & 0xFF) << 8);

      return string.Format( "0x{0}", address.ToString( "X8" ) );
    }

    /// <summary>
    /// Get DSP address given board address.
    /// </summary>
    /// <param name="boardAddress">DSP board address.</param>
    /// <returns>DSP command address, as string.</returns>
    public string GetDspAddress( uint boardAddress )
    {
      uint address = 0;

      // Only the low byte of Type is compared, so 0x110 behaves like 0x10.
      if ( (Type.UIntValue & 0xFF) == 0)
      {
        // Board number sits above a 6-bit pin field; example: board 2, address 5, type 0 gives
        // 0x8000 | 0x80 | 5 = 0x00008085.
        address |= (uint)(boardAddress << 6);
        address |= (uint)(Address.UIntValue & 0x3F);
        address |= 0x8000u;
      }
      else if ( (Type.UIntValue & 0xFF) == 0x10)
      {
        address |= (uint)(boardAddress << 6);
        address |= (uint)(Address.UIntValue & 0x3F);
        // Type 0x10 sets both bits 14 and 15, where type 0 sets only bit 15.
        address |= 0xC000u;
      }
      // Any type other than 0 or 0x10 returns "0x00000000".
      return string.Format( "0x{0}", address.ToString( "X8" ) );
    }
  }
}
