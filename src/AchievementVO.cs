/// <summary>
/// Achievement data: progress as current against target, plus a Reward given as a name and a count.
/// </summary>
public class AchievementVO  {
    public string name;
    public string info;
    public int current;
    public int target;
    public Reward reward;
}

public class Reward {
    public string name;
    public int num;
}
