/// <summary>
/// Plain data for a gold item: id, rmb, gold, extraGold and sprite name.
/// </summary>
public class StaticGoldItemVO {
    public int id;

    public int rmb;

    public int gold;

    public int extraGold;

    public string spriteName;
}
