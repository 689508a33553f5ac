/*
 * Drives one reward task row: progress text and bar, reward icon and count, and a claim button
 * that glows once the task is complete. The Set methods fill the row from an online or offline
 * reward and report whether it is unlocked through the matching callback. Claiming swaps in the
 * next reward from UserModel and re-sorts the parent grid. The old reward is credited after a coin
 * flies to the gold label.
 */
using UnityEngine;
using System;

public class RewardUnitCtrl : MonoBehaviour {

    public UILabel lbRewardIntro;
    public UILabel lbRewardPercentage;
    public UILabel lbRewardItemNum;
    public UISprite spItem;
    public UISlider slRewardPercentage;
    public UIButton btnGetReward;
    public int index;
    public bool isActive;
    /// <summary>
    /// The reward this row shows, kept so that a claim knows what to replace and which path to
    /// take.
    /// </summary>
    RewardVO currentRewardVO;
    int currentObtain;
    // 在线奖励是否解锁处理函数,参数：1、该条解锁的单元对象本身；2、该条是否解锁
    public Action<RewardUnitCtrl, bool> onOnlineActive;
    public Action<RewardUnitCtrl, bool> onOfflineActive;

    void Awake()
    {
        
    }

    public void SetOnlineRewardUnit(OnlineRewardVO orVO)
    {
        lbRewardIntro.text = Config.gameModeInfos[orVO.mode].name.ToString() + orVO.rewardIntro;
        // Online progress is shown without clamping, so 7 of 5 reads "7/5".
        currentObtain = SingletonO<UserModel>.instance.OnlineRewardTaskGet(orVO.mode, orVO.rewardID);
        lbRewardPercentage.text = currentObtain.ToString() + "/" + orVO.condtionNum;
        slRewardPercentage.value = (float)currentObtain / orVO.condtionNum;
        lbRewardItemNum.text = orVO.rewardItemNum.ToString();
        spItem.spriteName = SingletonO<ItemModel>.instance.staticItemData[orVO.rewardItemID].picName;
        currentRewardVO = orVO;

        // A full bar, with a value of 1 or more, enables the claim button, and isActive copies
        // that result.
        isActive = btnGetReward.isEnabled = slRewardPercentage.value >= 1;
        // 进度条到100 % 时，播放特效
        if (isActive) {
            btnGetReward.GetComponent<ButtonEffectCtrl>().Play();
        } else {
            btnGetReward.GetComponent<ButtonEffectCtrl>().Stop();
        }
        if (onOnlineActive != null) {
            onOnlineActive(this, isActive);
        }
    }

    public void SetOfflineRewardUnit(OfflineRewardVO orVO) {
        // A null reward removes the row entirely.
        if (orVO == null)
        {
            Destroy(gameObject);
            return;
        }
        lbRewardIntro.text = orVO.rewardIntro;
        currentObtain = SingletonO<UserModel>.instance.OfflineRewardTaskGet(orVO.rewardID);
        // Clamped to the target; for example, 7 obtained of 5 shows "5/5" and a full bar.
        currentObtain = currentObtain > orVO.condtionNum ? orVO.condtionNum : currentObtain;
        lbRewardPercentage.text = currentObtain.ToString() + "/" + orVO.condtionNum;
        slRewardPercentage.value = (float)currentObtain / orVO.condtionNum;
        lbRewardItemNum.text = orVO.rewardItemNum.ToString();
        spItem.spriteName = SingletonO<ItemModel>.instance.staticItemData[orVO.rewardItemID].picName;
        currentRewardVO = orVO;
        isActive = btnGetReward.isEnabled = slRewardPercentage.value >= 1;
        // 进度条到100 % 时，播放特效
        if (isActive) {
            btnGetReward.GetComponent<ButtonEffectCtrl>().Play();
        } else {
            btnGetReward.GetComponent<ButtonEffectCtrl>().Stop();
        }
        
        if (onOfflineActive != null) {
            onOfflineActive(this, isActive);
        }
    }


    public void ClickToGetOnReward() {
        if (!btnGetReward.isEnabled) {
            return;
        }
        // Kept because the Set calls below replace currentRewardVO before the flight ends, yet the
        // callback must credit the reward that was claimed.
        RewardVO tmpVO = currentRewardVO;
        // 根据该条的具体类型，去调用修改VO文件的方法
        if (currentRewardVO.GetType() == typeof(OnlineRewardVO)) {
            // Only an exact OnlineRewardVO takes this path; every other runtime type is handled as
            // offline.
            OnlineRewardVO nextRV = SingletonO<UserModel>.instance.ReplaceNextOnlineReward(currentRewardVO as OnlineRewardVO);
            SetOnlineRewardUnit(nextRV);
            // 改变父物体下物品的位置，让解锁了的奖励排到解锁了的前面去
            NGUITools.FindInParents<UIGrid>(transform).repositionNow = true;
        } else {
            OfflineRewardVO nextRV = SingletonO<UserModel>.instance.ReplaceNextOfflineReward(currentRewardVO  as OfflineRewardVO);
            SetOfflineRewardUnit(nextRV);
            NGUITools.FindInParents<UIGrid>(transform).repositionNow = true;
        }
        // The item is credited only when the 0.5 s coin flight to the gold label finishes.
        TweenUtil.FlySprite("com_money",
           PosHelper.commomContainer, spItem.transform.position, ViewHelp.GetView<RewardView>().GetComponentInChildren<HpAndGoldView>().lbGold.transform.position, () => {
               SingletonO<UserModel>.instance.AddItem(tmpVO.rewardItemID, tmpVO.rewardItemNum);
           }, 0.5f);
    }
}
