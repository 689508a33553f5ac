/// <summary>
/// Keys for display strings, numbered without gaps from 0 to 16, so each member can serve as an
/// index into a 17-entry table.
/// </summary>
public enum EStrings
{ 
	ModeNotOpen = 0,
	FindNetWork =1,
	ConnectSuccessfully =2,
	ConnectFail = 3,
	CannotConnectToServer = 4,
	RankIsEmpty = 5,
	EachItemCanOnlyUsedTimeWarning = 6,
	NotOpenFirendRankTip = 7,
	HasTreasure = 8,
	HasNoTreasure = 9,
	MoneyIsNotEnough = 10,
	AngerIntro = 11,
	PossibleMoveIntro = 12,
	GoldIntro = 13,
	NoMoves = 14,
	
	MagicUp = 15,
	ShowMoneyInfo = 16,
}
