/// <summary>
/// Byte codes for pet messages; each request code is odd and its _Res reply is the next value, for
/// example PetUpgrade 0x23 and its reply 0x24.
/// </summary>
public enum PetPacket : byte
{
	LevelUp_Pet     = 0x04,

	PetEvolution   = 0x21,
	PetEvolution_Res = 0x22,

	PetUpgrade     = 0x23,
	PetUpgrade_Res = 0x24,

	PetPromote     =0x25,
	PetPromote_Res =0x26,
	PetMating	   =0x27,
	PetMating_Res  =0x28,

	PetArm 		   =0x41,
	PetArm_Res 	   =0x42,

	PetArmItem	   =0x43,
	PetArmItem_Res =0x44,

	PetArmSkill    =0x45,
	PetArmSkill_Res=0x46,

	PetName = 0x47,
	PetName_Res = 0x48,

	PetUpdate		= 0x81,
};
