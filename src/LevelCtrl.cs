/*
 * Lays out the level buttons on the map and keeps their states in step with the player's progress.
 * InitLevels must run first, because it caches the player data and the map camera that the other
 * methods use. It also fills mLevelDic with keys from 1 to the level count. The tween methods only
 * animate buttons near the camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelCtrl : MonoBehaviour {

    private PlayerVO vo;
    private Dictionary<int, LevelBtnCtrl> mLevelDic = new Dictionary<int,LevelBtnCtrl>();
    private List<Vector3> levelPos;

    public Transform playerTran;
    private Camera _camera;

    Vector3 buttonScale = new Vector3(0.7f, 0.7f, 0.7f);
    public void InitLevels() {
        vo = SingletonO<UserModel>.instance.playerVO;
        levelPos = SingletonO<LevelModel>.instance.levelPosData;
        _camera = GameObject.FindGameObjectWithTag("MapCamera").camera;
        // Levels are numbered from 1, while the position and level-info lists start at zero, hence
        // the i - 1 lookups.
        for (int i = 1; i <= SingletonO<LevelModel>.instance.staticLevelData.Count; i++) {
            LevelBtnCtrl levelBtnCtrl = Instance.InitByLP(PrefabConfig.Level_Button, "Level_" + i, this.transform, levelPos[i - 1], buttonScale).GetComponent<LevelBtnCtrl>();
            levelBtnCtrl.gameObject.layer = LayerHelper.layer("Level");
            levelBtnCtrl.Init(i);
            // With bestLevel 5, levels 1 to 4 show as done with their saved stars, level 5 shows
            // as in progress and the rest show as locked.
            if (vo.singlePlayerAchievementInfo.bestLevel > i) {
                levelBtnCtrl.Actived(vo.levelInfos[i - 1].star);
            } else if (vo.singlePlayerAchievementInfo.bestLevel == i) {
                levelBtnCtrl.Activing();
            } else {
                levelBtnCtrl.UnActived();
            }
            mLevelDic.Add(i, levelBtnCtrl);
        }

    }

    public void TweenHideLevels() {
        foreach (var key in mLevelDic.Keys) {
            // Only buttons whose local y lies between 300 below and 2348 above the camera's are
            // shrunk; the rest keep their scale.
            if (mLevelDic[key].transform.localPosition.y <= _camera.transform.localPosition.y + 2348 &&
                mLevelDic[key].transform.localPosition.y >= _camera.transform.localPosition.y - 300) {
                LeanTween.scale(mLevelDic[key].gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInBounce);
            }
        }
    }

    public void TweenShowLevels() {
        foreach (var key in mLevelDic.Keys) {
            if (mLevelDic[key].transform.localPosition.y <= _camera.transform.localPosition.y + 2348 &&
               mLevelDic[key].transform.localPosition.y >= _camera.transform.localPosition.y - 300) {
                // Buttons in the window are collapsed first. Then every button at zero scale,
                // these and any shrunk earlier, grows back to buttonScale.
                mLevelDic[key].transform.localScale = Vector3.zero;
            }
            if (mLevelDic[key].transform.localScale == Vector3.zero) {
                LeanTween.scale(mLevelDic[key].gameObject, buttonScale, 0.8f).setEase(LeanTweenType.easeOutBounce);
            }
        }
    }

    public void ShowLevels() {
        foreach (var key in mLevelDic.Keys) {
            mLevelDic[key].transform.localScale = buttonScale;
        }
    }

    public void UpdateLevels()
    {
        if (vo == null) {
            return;
        }
        for (int i = 1; i <= Config.LevelNum; i++)
        {

        }
    }

    public Vector3 GetLevelPos(int level)
    {
        if (level > mLevelDic.Count) {
            // A level past the last one, such as 31 when there are 30 levels, returns the last
            // level's position.
            return mLevelDic[mLevelDic.Count].transform.localPosition;
        }
        return mLevelDic[level].transform.localPosition;
    }
    /// <summary>
    /// 关卡推进，当玩家完成一次关卡之后，当前关卡状态从进行中----> 已完成
    /// 下一个关卡状态从 未激活 -----> 进行中
    /// </summary>
    /// <param name="star"></param>
    public void LevelAdvance(int star) {
        // Treats bestLevel - 1 as the level just finished, so bestLevel must already point to the
        // next level when this runs.
        mLevelDic[vo.singlePlayerAchievementInfo.bestLevel-1].Actived(star);
        if (vo.singlePlayerAchievementInfo.bestLevel <= SingletonO<LevelModel>.instance.staticLevelData.Count) {
            mLevelDic[vo.singlePlayerAchievementInfo.bestLevel].Activing();
        }
    }

    public void LevelUpdateStar(int level, int star) {
        mLevelDic[level].UpdateStar(star);
    }
}
