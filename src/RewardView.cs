/*
 * The first Show builds one RewardItem row per online and offline reward from the player's lists.
 * Online rows are indexed by mode and reward ID, and offline rows by reward ID alone. Later Shows
 * refresh those rows through UserModel lookups instead of rebuilding them. Row callbacks rename a
 * row to "0" while it is active, or back to its index, and flag the grid for layout.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardView : UIBaseView
{
    public Transform tranOnlineRewardContainer;
    public Transform tranOfflineRewardContainer;

    List<OnlineRewardVO> listOnlineRewardDatas;
    List<OfflineRewardVO> listOfflineRewardDatas;
    /// <summary>
    /// The outer key is the mode and the inner key is the reward ID. A repeated ID within one mode
    /// makes Dictionary.Add throw, as does a repeated offline ID.
    /// </summary>
    private Dictionary<int, Dictionary<int, RewardUnitCtrl>> dicOnlineRewardViewItems;
    private Dictionary<int, RewardUnitCtrl> dicOfflineRewardViewItems;

    

    private UserModel mUserModel;

    public override void Show()
    {
        // The inherited isInited flag makes the build happen once.
        if (!isInited)
        {
            mUserModel = SingletonO<UserModel>.instance;
            listOnlineRewardDatas = mUserModel.playerVO.listOnLineRewards;
            listOfflineRewardDatas = mUserModel.playerVO.listOffLineRewards;
            dicOnlineRewardViewItems = new Dictionary<int, Dictionary<int, RewardUnitCtrl>>();
            dicOfflineRewardViewItems = new Dictionary<int, RewardUnitCtrl>();
            InitRewardItems();
            isInited = true;
        }
        else
            UpdateRewardItems();
        ViewHelp.GetView<BgCullView>().TweenPlayForward();
        base.Show();
        
        current = this;
    }

    public void Back()
    {
        Hide();

        ViewHelp.GetView<BgCullView>().TweenPlayReverse();
    }

    public void InitRewardItems()
    {
        RewardUnitCtrl rewardUnitCtrl;
        // Row names are 1-based indexes, and the count restarts at 1 for the offline rows.
        int index = 1;
        foreach (OnlineRewardVO temp in listOnlineRewardDatas)
        {
            rewardUnitCtrl = Instance.Init(PrefabConfig.RewardItem, index.ToString(), tranOnlineRewardContainer).GetComponent<RewardUnitCtrl>();
            
            rewardUnitCtrl.onOnlineActive += OnOnlineActive;
            rewardUnitCtrl.index = index;
            rewardUnitCtrl.SetOnlineRewardUnit(temp);
            // The inner dictionary is created on the first reward of each mode.
            if (dicOnlineRewardViewItems.ContainsKey(temp.mode))
            {
                dicOnlineRewardViewItems[temp.mode].Add(temp.rewardID, rewardUnitCtrl);
            }
            else
            {
                dicOnlineRewardViewItems.Add(temp.mode, new Dictionary<int, RewardUnitCtrl>());
                dicOnlineRewardViewItems[temp.mode].Add(temp.rewardID, rewardUnitCtrl);
            }
            index++;
        }

        tranOnlineRewardContainer.GetComponent<UIGrid>().repositionNow = true;

        index = 1;
        foreach (OfflineRewardVO temp in listOfflineRewardDatas)
        {
           
            rewardUnitCtrl = Instance.Init(PrefabConfig.RewardItem, index.ToString(), tranOfflineRewardContainer).GetComponent<RewardUnitCtrl>();
            rewardUnitCtrl.onOfflineActive += OnOfflineActive;
            rewardUnitCtrl.index = index;
            rewardUnitCtrl.SetOfflineRewardUnit(temp);
            dicOfflineRewardViewItems.Add(temp.rewardID, rewardUnitCtrl);
            index++;
        }

        tranOfflineRewardContainer.GetComponent<UIGrid>().repositionNow = true;

    }

    /// <summary>
    /// Each stored row is reset from the model's current data for its mode and ID; no rows are
    /// added here.
    /// </summary>
    public void UpdateRewardItems()
    {
        foreach (int itemMode in dicOnlineRewardViewItems.Keys)
        {
            foreach (int itemID in dicOnlineRewardViewItems[itemMode].Keys)
            {
                dicOnlineRewardViewItems[itemMode][itemID].SetOnlineRewardUnit(SingletonO<UserModel>.instance.GetOnlineReward(itemMode, itemID));
            }
        }

        // Iterating over a copied key list lets entries be removed inside the loop. A destroyed
        // row compares equal to null under Unity's ==, so its entry is dropped.
        foreach (int itemID in new List<int>(dicOfflineRewardViewItems.Keys))
        {
            if (dicOfflineRewardViewItems[itemID] == null)
            {
                dicOfflineRewardViewItems.Remove(itemID);
                tranOfflineRewardContainer.GetComponent<UIGrid>().repositionNow = true;
                continue;
            }
            dicOfflineRewardViewItems[itemID].SetOfflineRewardUnit(SingletonO<UserModel>.instance.GetOfflineReward(itemID));
        }

        tranOfflineRewardContainer.GetComponent<UIGrid>().repositionNow = true;
        tranOnlineRewardContainer.GetComponent<UIGrid>().repositionNow = true;
        
    }

    /// <summary>
    /// "0" orders before every index name, since indexes start at 1. A deactivated row gets its
    /// index back without a layout flag.
    /// </summary>
    void OnOfflineActive(RewardUnitCtrl activeObj, bool isActive)
    {
        if (isActive)
        {
            activeObj.name = "0";
            tranOfflineRewardContainer.GetComponent<UIGrid>().repositionNow = true;
        }
        else
            activeObj.name = activeObj.index.ToString();

    }

    void OnOnlineActive(RewardUnitCtrl activeObj, bool isActive)
    {
        if (isActive)
        {
            activeObj.name = "0";
            tranOnlineRewardContainer.GetComponent<UIGrid>().repositionNow = true;
        }
        else
            activeObj.name = activeObj.index.ToString();
        
    }

    void OnOfflineRemove()
    {
    }


    
}
