/*
 * Shows the scrolling level map. Background tiles and levels are built once and the camera is
 * placed near a chosen level. The cull container marks the highest level the player may reach.
 * OnEnable hooks touch input to MapDragCtrl and starts ambient animation loops on random timers,
 * and OnDisable unhooks the touch input. Results of a played level come back through
 * UpdateLevelMap, which adds stars to UserModel and advances or updates the map.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelMapView : UIBaseView
{


    public Transform mapBgContainer;
    public Transform cullContainer;

    public tk2dSpriteAnimator[] animJingyu;
    public tk2dSpriteAnimator[] animShuizhu;
    public tk2dSpriteAnimator[] animFeiniao;
    public tk2dSpriteAnimator[] animYezis;

    private LevelCtrl mLevelCtrl;

    public Camera camera;

    private PlayerVO vo;

    public int bestLevel;
    private int tmpLevel;
    public bool isEnter;

    private Vector3 cameraPos = -Vector3.one;

    void Awake()
    {
        mLevelCtrl = GetComponentInChildren<LevelCtrl>();
        vo = SingletonO<UserModel>.instance.playerVO;
        PSUtil.SetSortingOrder(gameObject, 6000);
    }

    void InitAnimEffect()
    {
        // The third argument is the frame index of the animation event: frames below 10 show and
        // play the matching splash animator, and later frames stop and hide it.
        animJingyu[0].AnimationEventTriggered = (arg1, arg2, arg3) =>
        {
            if (arg3 < 10) {
                animShuizhu[0].renderer.enabled = true;
                animShuizhu[0].Play();
            } else {
                animShuizhu[0].Stop();
                animShuizhu[0].renderer.enabled = false;
            }
        };

        animJingyu[1].AnimationEventTriggered = (arg1, arg2, arg3) =>
        {
            if (arg3 < 10) {
                animShuizhu[1].renderer.enabled = true;
                animShuizhu[1].Play();
            } else {
                animShuizhu[1].Stop();
                animShuizhu[1].renderer.enabled = false;
            }
        };

        // Each loop restarts itself from its own completion callback while the object is active;
        // OnEnable starts a fresh set every time the view is enabled.
        StartCoroutine(PlayAnim(animJingyu[0]));
        StartCoroutine(PlayAnim(animJingyu[1]));
        StartCoroutine(PlayYezi());
        StartCoroutine(PlayFeiniao());
    }

    IEnumerator PlayYezi() {
        yield return new WaitForSeconds(Random.Range(3f, 9f));
        // The integer Random.Range excludes its maximum, so any index of animYezis can be chosen.
        int randomIndex = Random.Range(0, animYezis.Length);
        animYezis[randomIndex].renderer.enabled = true;
        animYezis[randomIndex].Play();
        animYezis[randomIndex].AnimationCompleted = (arg1, arg2) => {
            animYezis[randomIndex].renderer.enabled = false;
            if (gameObject.activeInHierarchy) {
                StartCoroutine(PlayYezi());
            }
        };
    }

    IEnumerator PlayFeiniao() {
        // Birds fly only while the camera's y is at most 5120 (5 × 1024).
        if (camera.transform.localPosition.y <= 1024 * 5f) {
            // The bound is drawn anew at every loop check, so between 1 and 3 birds start, and
            // animFeiniao needs at least 3 entries.
            for (int i = 0; i < Random.Range(1, 4); i++) {
                // Example: with camera y 0, x falls in 1750–2149 and y in 1424–1823; the end point
                // lies 2300 to the left and 1200 lower.
                Vector3 start = new Vector3(1650 + Random.Range(100, 400), camera.transform.localPosition.y + 1324 + Random.Range(100, 500), 0);
                Vector3 end = new Vector3(start.x - 2300, start.y - 1200, 0);
                animFeiniao[i].renderer.enabled = true;
                animFeiniao[i].transform.localPosition = start;
                animFeiniao[i].PlayFromFrame(Random.Range(0, 5));
                // The bird's index is passed as the completion parameter so the callback hides
                // that same bird.
                LeanTween.move(animFeiniao[i].gameObject, end, Random.Range(3f, 5f)).setOnCompleteParam(i).setOnComplete((obj) => {
                    animFeiniao[(int)obj].renderer.enabled = false;
                });
            }

        }

        yield return new WaitForSeconds(Random.Range(7f, 12f));
        if (gameObject.activeInHierarchy) {
            StartCoroutine(PlayFeiniao());
        }
    }

    IEnumerator PlayAnim(tk2dSpriteAnimator animator)
    {
        yield return new WaitForSeconds(Random.Range(2f, 5f));
        animator.renderer.enabled = true;
        animator.Play();
        animator.AnimationCompleted = (arg1, arg2) => {
            arg1.renderer.enabled = false;
            if (gameObject.activeInHierarchy) {
                StartCoroutine(PlayAnim(arg1));
            }
        };
    }

    void InitMapBg()
    {
        mapBgContainer.DestroyAllChildren();
        for (int i = 0; i < Config.mapNum; i++)
        {
            // Tile i sits i × windowHeight/2 above the container origin and uses sprite "i+1".
            tk2dSprite bg = Instance.InitByLP(PrefabConfig.Level_Map_Bg, "bg_" + i, mapBgContainer, new Vector3(0, i * (Config.windowHeight / 2f), 0)).GetComponent<tk2dSprite>();
            bg.SetSprite((i + 1).ToString());
        }
    }

    void UpdateCull()
    {
        int currentMaxLevel = SingletonO<LevelModel>.instance.GetCurrentLimitLevel(Config.playerVO.singlePlayerAchievementInfo.bestLevel);
        // The cull container and the ClampY message both use the y of the highest level the model
        // allows from the player's best level.
        cullContainer.transform.localPosition = new Vector3(0, mLevelCtrl.GetLevelPos(currentMaxLevel).y, -20);
        Messenger.Broadcast("ClampY", mLevelCtrl.GetLevelPos(currentMaxLevel).y);
    }

    public void Show(int level = 1, bool showGold = true)
    {
        base.Show();
        EasyTouch.SetCamera(camera);

        // The UI music restarts only when coming back from a game, and the flag is cleared so
        // later calls skip it.
        if (Config.bIsInGame) {
            SoundManager.Instance.playBGM(SoundType.BGMForUI, 1f);
            Config.bIsInGame = false;
        }

        // isInited keeps levels and background tiles from being built again on later Show calls.
        if(!isInited) {
            mLevelCtrl.InitLevels();
            InitMapBg();
            isInited = true;
        }

        UpdateCull();
        // Example: a level at y 300 gives −100, which the clamp raises to 0; the upper limit is
        // the cull y minus 1024.
        float offsetY = mLevelCtrl.GetLevelPos(level).y - 400;
        offsetY = Mathf.Clamp(offsetY, 0, cullContainer.localPosition.y - 1024);
        camera.transform.localPosition = new Vector3(0, offsetY, 0);
    }

    public void TweenHideAllLevels() {
        mLevelCtrl.TweenHideLevels();
    }

    public void TweenShowAllLevels(int level = 0) {
        if(level != 0) {
            Show(level, true);
        }

        mLevelCtrl.TweenShowLevels();
    }

    public void ShowAllLevels() {
        mLevelCtrl.ShowLevels();
    }

    public override void Hide()
    {
        base.Hide();
        MapDragCtrl.Instance.EnableScroll = false;
        // UpdateLevelMap compares against this copy of the player's best level, taken at Hide.
        bestLevel = vo.singlePlayerAchievementInfo.bestLevel;
    }


    public void UpdateLevelMap(int level, int star)
    {
        // Playing the best level adds its full star count and advances the map; replaying an older
        // one adds only the gain, e.g. from 1 to 3 stars adds 2. levelInfos is 0-based, hence
        // level - 1.
        if (level == bestLevel) {

            SingletonO<UserModel>.instance.UpdatePlayerStar(star);
            
            mLevelCtrl.LevelAdvance(star);

            UpdateCull();
        }
        else if (star > vo.levelInfos[level - 1].star)
        {
            SingletonO<UserModel>.instance.UpdatePlayerStar(star - vo.levelInfos[level - 1].star);
            mLevelCtrl.LevelUpdateStar(level, star);
        }
    }

    private void OnEnable() {
        isEnter = true;
        // These exact handlers are removed again in OnDisable.
        EasyTouch.On_TouchDown += MapDragCtrl.Instance.HandleOn_TouchDown;
        EasyTouch.On_TouchStart += MapDragCtrl.Instance.HandleOn_TouchStart;
        EasyTouch.On_TouchUp += MapDragCtrl.Instance.HandleOn_TouchUp;

        InitAnimEffect();
    }


    private void OnDisable() {
        EasyTouch.On_TouchDown -= MapDragCtrl.Instance.HandleOn_TouchDown;
        EasyTouch.On_TouchStart -= MapDragCtrl.Instance.HandleOn_TouchStart;
        EasyTouch.On_TouchUp -= MapDragCtrl.Instance.HandleOn_TouchUp;
    }
}
