/// <summary>
/// 静态任务数据类型
/// </summary>
public class StaticMissionVO  {

    /// <summary>
    /// Plain fields only; the class has no behaviour.
    /// </summary>
    public int mission;
    public string name;

    public string spriteName;

    public string introduction;
}
