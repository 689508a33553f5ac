using UnityEngine;
using System.Collections.Generic;

public class RewardModel
{
	//key: mode value(key:rewardID)
	public Dictionary<int,Dictionary<int,List<OnlineRewardVO>>> dicOnlineRewardDatas;

	//key: rewardID value:list<OfflineRewardVO>
	public Dictionary<int,List<OfflineRewardVO>> dicOfflineRewardDatas;
}
