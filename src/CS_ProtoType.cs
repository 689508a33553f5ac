/// <summary>
/// Client-to-server codes 225 to 228; these stay above every SC_ProtoType code.
/// </summary>
public enum CS_ProtoType
{ 
	Login              = 225,//用户登录信息发送
	LevelPass		   = 226,//用户通过关卡所有信息请求
	EndlessScore	   = 227,//无尽模式分数

	GetRankList 	   = 228,//请求服务器排行榜
}
