/// <summary>
/// Plain data for an item: id, name, two picture names, PerMoney and introduction.
/// </summary>
public class StaticItemVO {
    public int id;
    public string name;
    public string picName;
    public string picShadowName;
    public int PerMoney;
    public string introduction;
}
