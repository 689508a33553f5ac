/// <summary>
/// Byte codes for the login request and its result.
/// </summary>
public enum LoginPacket : byte
{
	Login         = 0x01,
	LoginResult   = 0x02,

};
