/// <summary>
/// User record of level and whether the battle guide was shown; UserFactory loads it from User.xml
/// or builds a new one.
/// </summary>
public class UserVO {
    public int level;
    public bool hasShowBattleGuide;
}

public class UserFactory {
    public static UserVO GetFromFile() {
        UserVO vo = DataUtil.LoadFromFile<UserVO>("User.xml", FileIOMode.XML);
        if (vo == null) {
                vo = new UserVO();
                //用户等级 第一关解锁
                vo.level = 1;
                vo.hasShowBattleGuide = false;
        }
        return vo;
    }

    /// <summary>
    /// Builds a record at level 7 without reading any file.
    /// </summary>
    public static UserVO GetFromShangdi() {
        UserVO vo = new UserVO();
            vo.level = 7;
            vo.hasShowBattleGuide = false;
        return vo;
    }


}
