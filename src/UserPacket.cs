/// <summary>
/// Byte codes for user level messages; LevelPass_Res is the reply to LevelPass.
/// </summary>
public enum UserPacket : byte
{
	LevelUp  = 0x03,
	LevelUnlock = 0x05,
	LevelPass = 0x06,
	LevelPass_Res = 0x07,
	
};
