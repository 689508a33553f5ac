/// <summary>
/// Byte-sized packet categories: NONE is 0, General is 0x64 and Game is 0x65.
/// </summary>
public enum PacketType : byte
{
    NONE        = 0x00,
	General = 0x64,
	Game   = 0x65,
};
