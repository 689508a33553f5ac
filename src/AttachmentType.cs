/// <summary>
/// Attachment kinds whose nonzero values equal the like-named Condition members.
/// </summary>
public enum AttachmentType
{
    NONE = 0,
    CLAY = 13,
    ICE = 14,
    BARRIER = 15,
	BUBBLE = 25,
	NET = 26,
	RANDOM_BOX = 30,
	CHESS_BOX = 31,
	
}
