/*
 * Holds references to the game scene's panels, plus level and star values for a finished level. It
 * declares fields only and has no behavior.
 */
using UnityEngine;


public class GameSceneView : UIBaseView
{
    //关卡模式
    //过关
    public GameObject goLevelPass;

    public GameObject gameHUD;

    //过关需要上传数据服务器
    int tmpLevel;//tmp
    int tmpStar;//tmp

    public GameObject gameStop;

    public GameObject goStopLevelWidgets;

    public UILabel lbLevel;

    bool isSuccess;
}
