/// <summary>
/// Byte code for item update messages; ItemUpdate, 0x80, is the only member.
/// </summary>
public enum ItemPacket : byte
{
	ItemUpdate  = 0x80,
	
}
