/*
 * Keeps the single-player and network achievement lists on one scene object and returns one of
 * them by flag. Instance is set in Awake, so it is null before then.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 控制成就的初始化，以及成就的完成情况检测
/// </summary>
public class AchievementController : MonoBehaviour
{
	private static AchievementController _instance;
	//单机活动的成就，分离是因为需要序列化存储
	private List<AchievementVO> achSingleVOList=new List<AchievementVO>();
	//网络活动的成就，分离是因为需要序列化存储
	private List<AchievementVO> achNetVOList=new List<AchievementVO>();

	public static AchievementController Instance{
		get{ 
			return _instance;
		}
	}

	void Awake(){
		_instance=this;
	}



	/// <summary>
	/// Returns the live list, not a copy, so changes made by callers show up here.
	/// </summary>
	public List<AchievementVO> GetAchievements(bool isNet){
		if(isNet){
			return achNetVOList;
		}else{
			return achSingleVOList;
		}
	}




}
