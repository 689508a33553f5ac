/*
 * Static server address, port and leaderboard size for network play.
 */
using UnityEngine;

//联网配置
public class NetConfig : MonoBehaviour
{
	public static string ip = "172.26.58.2";
	public static int port = 10928;

	public static readonly int totalRankNum = 100;  //联网排行榜上最多显示的人数
}
