/*
 * Keeps the player's runtime state around playerVO: HP stored as seconds in timeCount, plus gold,
 * stars, items, achievements and reward progress. UI labels and sliders registered here are
 * updated whenever a value changes. Reward chains come from RewardModel, and claiming one swaps in
 * the next entry of its group. playerVO must be set, as StaticDataService.LoadMyselfInfo does,
 * before any method that reads it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class UserModel
{


	public PlayerVO playerVO;

	public List<int> chooseItemList;

	public PlayerNetAchievementInfo netAchievementInfo;




	private List<UILabel> goldLabels;

	private List<UILabel> hpLabels;

	private List<UILabel> remainTimeLabels;
	
	private List<UILabel> starLabels;

	private List<UISlider> lifeSliders;

	private List<UILabel> itemLabels;

	/// <summary>
	/// Set to 1 here and to 0 by ResetOnlineTaskGet; nothing else in this class reads it.
	/// </summary>
	public int constantTime;//几天登入记数

	/// <summary>
	/// Maps mode to rewardID to progress count. It is written by SetOnlineTaskReward, read by
	/// OnlineRewardTaskGet, and not kept in playerVO.
	/// </summary>
	private Dictionary<int,Dictionary<int,int>> dicTargetGetNum;

	public UserModel ()
	{
		constantTime = 1;
		dicTargetGetNum = new Dictionary<int, Dictionary<int, int>>();
		goldLabels = new List<UILabel>();
		hpLabels = new List<UILabel>();
		remainTimeLabels = new List<UILabel>();
		starLabels = new List<UILabel>();
		lifeSliders = new List<UISlider>();
		itemLabels = new List<UILabel>();
	}

	/// <summary>
	/// The three widgets go into parallel lists and are filled at once from the current timeCount.
	/// </summary>
	public void RegisterHpLabel(UILabel hpLabel, UISlider slider, UILabel remainTimeLabel)
	{
		hpLabels.Add(hpLabel);
		lifeSliders.Add(slider);
		remainTimeLabels.Add(remainTimeLabel);

		TimeFormatChange(playerVO.timeCount);
	}
	
	/// <summary>
	/// With maxHp 5 and secPerHp 300 the cap is 1500: at 1400, adding 200 stops at 1500. Once
	/// already at the cap, the call returns without refreshing.
	/// </summary>
	public void AddHpTimeCount(int timeCount) {
		if (playerVO.timeCount == Config.maxHp * Config.secPerHp) {
			return;
		}
		playerVO.timeCount += timeCount;
		if (playerVO.timeCount > Config.maxHp * Config.secPerHp) {
			playerVO.timeCount = Config.maxHp * Config.secPerHp;
		}
		TimeFormatChange(playerVO.timeCount);
	}


	/// <summary>
	/// Does nothing below one full HP; otherwise it takes exactly secPerHp seconds.
	/// </summary>
	public void RemoveOneHp () {
		if (playerVO.timeCount < Config.secPerHp) {
			return;
		}
		playerVO.timeCount -= Config.secPerHp;
		TimeFormatChange(playerVO.timeCount);
	}

	public bool isHpEnough() {
		if (playerVO.timeCount < Config.secPerHp) {
			return false;
		}
		return true;

	}



	/// <summary>
	/// hCount is whole HP and time is seconds until the next one. E.g. secPerHp 300 and count 950
	/// give hCount 3 and time 250, shown as 04:10; count 900 shows 05:00.
	/// </summary>
	public void TimeFormatChange (int count)
	{
		int hCount = count / Config.secPerHp;
		int time = Config.secPerHp - count % Config.secPerHp;
		string m;
		string s = string.Empty;
		int mNum = time / 60;
		int sNum = time % 60;
		if (mNum < 10)
		{
			m = "0" + mNum.ToString();
		}
		else
		{
			m = mNum.ToString();
		}


		if (sNum < 10)
		{
			s = "0" + sNum.ToString();
		}
		else
		{
			s = sNum.ToString();
		}
		foreach (UILabel hpLabel in hpLabels)
		{
			hpLabel.text = hCount.ToString() + "/" + Config.maxHp.ToString();
		}

		// At full HP the countdown labels are hidden instead of updated.
		if(hCount == Config.maxHp)
		{
			foreach (UILabel item in remainTimeLabels)
			{
				item.gameObject.SetActive(false);
			}
		}else{

			foreach (UILabel remainTimeLabel in remainTimeLabels)
			{
				remainTimeLabel.gameObject.SetActive(true);
				remainTimeLabel.text = m + ":" + s;
			}
		}
		foreach (UISlider slider in lifeSliders)
		{
			// The float cast keeps 3 of 5 at 0.6 instead of 0.
			slider.value = (float)hCount / (float)Config.maxHp;
		}


	}



	public void RegisterGoldLabel(UILabel label)
	{
		label.text = playerVO.gold.ToString();
		goldLabels.Add(label);
	}

	public bool IsGoldEnough(int shouldPayGold)
	{
		return playerVO.gold - shouldPayGold >= 0;
	}



	/// <summary>
	/// deltaGold may be negative and nothing clamps the result. Active labels tween from their
	/// current text, which must hold a number as RegisterGoldLabel leaves it, to the new value over
	/// 0.5 s. Inactive labels are set directly.
	/// </summary>
	public void UpdatePlayerGold(int deltaGold)
	{
		playerVO.gold = playerVO.gold + deltaGold;
		foreach (UILabel label in goldLabels){
			if(label != null){
				if(label.gameObject.activeInHierarchy){
					TweenUtil.LabelTweenSmoothlyOnce(label, int.Parse(label.text), playerVO.gold, 0.5f);
				}else{
					label.text = playerVO.gold.ToString();
				}
			}
		}
	}





	/// <summary>
	/// Both this and IsGoldEnough return true when the balance exactly equals the cost.
	/// </summary>
	public bool IsStarEnough(int shouldPayStar)
	{
		return playerVO.star - shouldPayStar >= 0;
	}

	public void RegisterStarLabel(UILabel label)
	{
		label.text = playerVO.star.ToString();
		starLabels.Add(label);
	}

	/// <summary>
	/// Sums per-level stars and also writes the sum into the achievement info. It is separate from
	/// playerVO.star, which UpdatePlayerStar changes.
	/// </summary>
	public int GetTotalStar()
	{
		int totalStar = 0;
		foreach (var levelInfo in playerVO.levelInfos)
		{
			totalStar += levelInfo.star;
		}
		playerVO.singlePlayerAchievementInfo.totalStar = totalStar;
		return totalStar;
	}


	public void UpdatePlayerStar(int deltaStar)
	{
		playerVO.star = playerVO.star + deltaStar;
		foreach (UILabel label in starLabels)
		{
			label.text = playerVO.star.ToString();
		}


	}


	/// <summary>
	/// Keeps only the best combo ever seen.
	/// </summary>
	public void SetComb(int comb)
	{
		playerVO.singlePlayerAchievementInfo.bestCombo = Mathf.Max(comb, playerVO.singlePlayerAchievementInfo.bestCombo);
	}
	
	public int GetMaxComb()
	{
		return playerVO.singlePlayerAchievementInfo.bestCombo;
	}

	public int GetConLoginTimes()
	{
		return playerVO.singlePlayerAchievementInfo.conLoginInTimes;
	}

	/// <summary>
	/// List.Find gives the type's default when no level matches.
	/// </summary>
	public PlayerLevelInfo GetLevelInfo(int level)
	{
		return playerVO.levelInfos.Find(delegate(PlayerLevelInfo current) {
			return current.level == level;
		});
	}
	public PlayerItemInfo GetItemInfo(int itemId)
	{
		return playerVO.itemInfos.Find(delegate(PlayerItemInfo item) {
			return item.itemId == itemId;
		});
	}




	/// <summary>
	/// Labels are stored in registration order, but UpdateItemLabels indexes them by itemId, so
	/// they must be registered with position equal to itemId.
	/// </summary>
	public void RegisterItemLabel(UILabel label, int itemId)
	{
		label.text = GetItemInfo(itemId).itemNum.ToString();
		itemLabels.Add(label);
	}

	/// <summary>
	/// The count drops only when at least one item is held, yet the labels are refreshed either
	/// way.
	/// </summary>
	public void UseItem(int itemId)
	{
		int itemNum = GetItemInfo(itemId).itemNum - 1;
		if (itemNum >= 0)
		{
			GetItemInfo(itemId).itemNum = itemNum;
			GameHUDView.uInstance.UpdateItem(itemId, itemNum);
		}
		UpdateItemLabels(itemId);
	}

	private void UpdateItemLabels(int itemId)
	{
		// Ids beyond the registered labels are skipped.
		if (itemLabels.Count > itemId)
		{
			itemLabels[itemId].text = GetItemInfo(itemId).itemNum.ToString();
		}
	}


	public void AddItem(int itemId, int num)
	{

		// 特殊情况，itemId 为100表示的是金币
		if (itemId == 100) {
			// The amount goes to gold, including its label tween, and the item lists stay
			// untouched.
			UpdatePlayerGold(num);
			return;
		}

		// Any other id must already exist in playerVO.itemInfos.
		GetItemInfo(itemId).itemNum += num;
		if (GameHUDView.uInstance != null)
		{
			GameHUDView.uInstance.UpdateItem(itemId, GetItemInfo(itemId).itemNum);
		}
		UpdateItemLabels(itemId);
	}

	// 是否提供首次游戏时对应的guide或者游戏模式
	public bool IsFirstGame()
	{
		// A strict comparison: reaching GameConfig.levelLimitForStart ends first-game status.
		return playerVO.singlePlayerAchievementInfo.bestLevel < GameConfig.levelLimitForStart;
	}

	public bool IsUnLockAllModes()
	{
		// The macOS editor always unlocks every mode.
		if (Application.platform == RuntimePlatform.OSXEditor)
			return true;
		return  playerVO.singlePlayerAchievementInfo.bestLevel > Config.levelCanPlayOtherMode;
	}

	public bool IsUnLockSkill()
	{
		return playerVO.singlePlayerAchievementInfo.bestLevel > Config.levelToLevelupSkillGuide;
	}

	/// <summary>
	/// Editor mode never counts as having treasure. Level n is read from index n - 1, and levels
	/// beyond the list give false.
	/// </summary>
	public bool HasGotTreasure(int level)
	{
		if (Config.mode == GameMode.EditorMode) return false;
        if (playerVO.levelInfos.Count >= level)
		{
            return playerVO.levelInfos[level - 1].getTreasure;
		}

        return false;
    }
    //是否最高关卡
    public bool IsLastLevel(int level){
		// True only for the level stored in Config.userVO.level.
		bool temp =false;
		if(level==Config.userVO.level){
			temp = true;
		}
		return temp;
	}
	public bool IsLevelAdvance(int level){
		return playerVO.singlePlayerAchievementInfo.bestLevel >= level;
	}




	//在线奖励

	public OnlineRewardVO GetOnlineReward(int mode,int rewardID)
	{
		return playerVO.listOnLineRewards.Find(delegate(OnlineRewardVO x) {
			return x.mode == mode && x.rewardID == rewardID;
		});
	}

	/// <summary>
	/// A group of one keeps vo, calls ResetOnlineTaskGet and returns vo. Otherwise the player's
	/// current entry for this mode and rewardID is removed and the entry at index + 1 is added and
	/// returned. E.g. in a group of 3, index 1 moves to entry 2, while index 2 returns null and
	/// leaves the group empty.
	/// </summary>
	public OnlineRewardVO ReplaceNextOnlineReward(OnlineRewardVO vo)
	{
		//groupData
		Dictionary<int,Dictionary<int,List<OnlineRewardVO>>> groupRewardDic = SingletonO<RewardModel>.instance.dicOnlineRewardDatas;
		if(groupRewardDic[vo.mode][vo.rewardID].Count == 1){
			//卡在最后一个位置
			ResetOnlineTaskGet();
			return vo;
		}

		//删除现在的
		playerVO.listOnLineRewards.Remove( playerVO.listOnLineRewards.Find(delegate(OnlineRewardVO x) {
			return x.mode == vo.mode && x.rewardID == vo.rewardID;
		}));

		if(vo.index < groupRewardDic[vo.mode][vo.rewardID].Count-1){
			//添加下一个
			playerVO.listOnLineRewards.Add(groupRewardDic[vo.mode][vo.rewardID][vo.index + 1]);
			return groupRewardDic[vo.mode][vo.rewardID][vo.index + 1];
		}

		return null;
	}

	public void AddOnlineReward(OnlineRewardVO vo)
	{
		playerVO.listOnLineRewards.Add(vo);
	}

	public void RemoveOnlineReward(OnlineRewardVO vo)
	{
		playerVO.listOnLineRewards.Remove(vo);

	}


	//离线奖励
	public OfflineRewardVO GetOfflineReward(int rewardID)
	{
		return playerVO.listOffLineRewards.Find(delegate(OfflineRewardVO x) {
			return x.rewardID == rewardID;
		});
	}

	/// <summary>
	/// Works like ReplaceNextOnlineReward, keyed only by rewardID, and calls ResetOfflineTaskGet on
	/// a group of one.
	/// </summary>
	public OfflineRewardVO ReplaceNextOfflineReward(OfflineRewardVO vo)
	{

		//groupData
		Dictionary<int,List<OfflineRewardVO>> groupRewardDic = SingletonO<RewardModel>.instance.dicOfflineRewardDatas;
		if(groupRewardDic[vo.rewardID].Count == 1){
			//卡在最后一个位置
			ResetOfflineTaskGet();
			return vo;
		}
		
		//删除现在的
		playerVO.listOffLineRewards.Remove( playerVO.listOffLineRewards.Find(delegate(OfflineRewardVO x) {
			return x.rewardID == vo.rewardID;
		}));
		
		if(vo.index < groupRewardDic[vo.rewardID].Count-1){
			playerVO.listOffLineRewards.Add(groupRewardDic[vo.rewardID][vo.index + 1]);
			return groupRewardDic[vo.rewardID][vo.index + 1];
		}
		
		return null;

	}

	public void AddOfflineReward(OfflineRewardVO vo)
	{
		playerVO.listOffLineRewards.Add(vo);
	}

	public void RemoveOfflineReward(OfflineRewardVO vo)
	{
		playerVO.listOffLineRewards.Remove(vo);
	}



	public void ResetOfflineTaskGet()
	{
	}

	/// <summary>
	/// 获取当前奖励完成数
	/// </summary>
	/// <returns>The current offline reward.</returns>
	/// <param name="rewardId">Reward identifier.</param>
	public int OfflineRewardTaskGet(int rewardId)
	{
		// rewardId 1 gives total stars, which also updates the stored total; 2 gives consecutive
		// logins and 3 the best combo. Any other id gives 0.
		int num = 0;
		switch(rewardId){
		case 1 :
			num = GetTotalStar();
			break;
		case 2 :
			num = GetConLoginTimes();
			break;
		case 3 :
			num = GetMaxComb();
			break;
		}
		return num;
	}
	
	/// <summary>
	/// Only constantTime is reset; online progress counts stay as they are.
	/// </summary>
	public void ResetOnlineTaskGet()
	{
		constantTime = 0;
	}



	/// <summary>
	/// 获取当前奖励完成数
	/// </summary>
	/// <returns>The current online reward.</returns>
	/// <param name="mode">Mode.</param>
	/// <param name="rewardId">Reward identifier.</param>
	public int OnlineRewardTaskGet(int mode,int rewardId)
	{
		// An unknown mode or rewardID counts as no progress.
		if(!dicTargetGetNum.ContainsKey(mode)){
			return 0;
		}
		if(!dicTargetGetNum[mode].ContainsKey(rewardId)){
			return 0;
		}
		return dicTargetGetNum[mode][rewardId];
	}

	/// <summary>
	/// Replaces the count rather than adding to it.
	/// </summary>
	public void SetOnlineTaskReward(int mode, int rewardID, int num)
	{
		if(!dicTargetGetNum.ContainsKey(mode)){
			dicTargetGetNum.Add(mode, new Dictionary<int, int>{{rewardID, num}});
		}else{
			if(dicTargetGetNum[mode].ContainsKey(rewardID)){
				dicTargetGetNum[mode][rewardID] = num;
			}else{
				dicTargetGetNum[mode].Add(rewardID, num);
			}
		}
	}

	/// <summary>
	/// True once any held reward's progress reaches its condtionNum, checking online rewards before
	/// offline ones.
	/// </summary>
	public bool IsRewardReady()
	{
		foreach (OnlineRewardVO item in playerVO.listOnLineRewards){
			if(OnlineRewardTaskGet(item.mode, item.rewardID) >= item.condtionNum) return true;
		}

		foreach (OfflineRewardVO item in playerVO.listOffLineRewards){
			if(OfflineRewardTaskGet(item.rewardID) >= item.condtionNum) return true;
		}
		return false;
	}
}
