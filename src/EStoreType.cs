/// <summary>
/// Money is zero, so an unset store type reads as Money.
/// </summary>
public enum EStoreType
{
    Money = 0, 		//金币
    Item = 1,		//道具
}
