/*
 * Connects the game to the server and handles its login and rank messages, as a Unity component
 * whose last awakened instance is NetCache.instance. Awake gets the shared SocketService,
 * subscribes to its connect result, builds a login message from device info and registers handlers
 * for rankings, login replies and server status; it must run before Open or any send. Open starts
 * a connection; on success OnConnectResult sends the login message, and the reply reaches onOpen
 * as true or false. Rank requests send a message and keep a callback in onGetRank, which Rankings
 * calls with the mode and entry count.
 */
using UnityEngine;

public class NetCache : FLEventDispatcherMono {
    private RankModel rankModel;
    public SocketService socketService;
    private string _serverStatus;
    /// <summary>
    /// -1 before any attempt, 1 after a successful connect, 0 after a failed one.
    /// </summary>
    private int connectStatues;

    /// <summary>
    /// Holds a single callback. SendLevelData and AskLevelData replace it, so only the latest
    /// caller hears the next rankings reply.
    /// </summary>
    public System.Action<GameMode, int> onGetRank;
    public System.Action<bool> onOpen;

    private static NetCache _instance;

    public string serverStatus { get { return _serverStatus; } }

    public static NetCache instance {
        get {
            return _instance;
        }
    }



    private void GetLoginInfo() {
        login = new NetMessage.Login();
        // account and deviceName both take the device name, and mac holds deviceUniqueIdentifier.
        // Platforms missing from the switch, such as the Windows editor, leave platform at its
        // default.
        login.account = SystemInfo.deviceName;
        login.deviceName = SystemInfo.deviceName;
        login.deviceModel = SystemInfo.deviceModel;
        login.mac = SystemInfo.deviceUniqueIdentifier;
        switch (Application.platform) {
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
                login.platform = NetMessage.Platform.MAC;
                break;
            case RuntimePlatform.WindowsPlayer:
                login.platform = NetMessage.Platform.PC;
                break;
            case RuntimePlatform.OSXWebPlayer:
            case RuntimePlatform.WindowsWebPlayer:
                login.platform = NetMessage.Platform.WEB;
                break;
            case RuntimePlatform.IPhonePlayer:
                login.platform = NetMessage.Platform.IOS;
                break;
            case RuntimePlatform.Android:
                login.platform = NetMessage.Platform.ANDROID;
                break;
        }
    }

    void Awake() {
        _instance = this;

        socketService = SingletonO<SocketService>.instance;
        // SocketService is a shared singleton that outlives this component, hence the matching
        // removal in OnDestroy.
        socketService.onConnectResult += OnConnectResult;

        connectStatues = -1;
        rankModel = SingletonO<RankModel>.instance;
        GetLoginInfo();

        // Listeners are added with unique set. When one handler is already registered for a code,
        // as from an earlier NetCache, it is replaced rather than joined.
        AddListener();
    }

    /// <summary>
    /// The scene's next NetCache registers its own handler on the same socket service.
    /// </summary>
    void OnDestroy() {
        socketService.onConnectResult -= OnConnectResult;
    }

    public bool isOpened { get { return socketService.IsConnect; } }

	public void Open() {
        // Connecting runs on SocketManager's background thread; the outcome comes back later
        // through OnConnectResult.
        if (!socketService.IsConnect) {
            print("open!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            socketService.Connect(NetConfig.ip, NetConfig.port);
        }
        
    }

    public void Close() {
        // Closes the connection and disposes the underlying TCP client through SocketManager.
        socketService.CloseConnect();
    }
    /// <summary>
    /// 连接是否成功
    /// </summary>
    /// <param name="isConnected"></param>
    void OnConnectResult(bool isConnected) {
        if (isConnected) {
            Debug.Log("connect successfully!");

            print("IsConnect: " + socketService.IsConnect); 
            
            connectStatues = 1;
            print("IsConnect: " + socketService.IsConnect);
            //发送登陆请求
            socketService.SendToServer((ushort)NetMessage.pack.LOGIN, login);
            Debug.Log("send player info to server");
        } else {
            Debug.Log("connect failed!");
            connectStatues = 0;
        }
    }

    /// <summary>
    /// 监听协议
    /// </summary>
    void AddListener() {
        socketService.AddRecListener<NetMessage.Rankings>((ushort)NetMessage.pack.RANKINGS, Rankings);
        socketService.AddRecListener<NetMessage.Login_Res>((ushort)NetMessage.pack.LOGIN_RES, LoginCallBack);
        socketService.AddRecListener<NetMessage.server_status>((ushort)NetMessage.pack.SERVER_STATUS, ServerStatus);
    }
    NetMessage.Login login;
    


    /// <summary>
    /// 回应登陆请求
    /// </summary>
    /// <param name="data"></param>
    void LoginCallBack(ProtoBuf.IExtensible data) {
        Debug.Log("get login  message  from server!");
        NetMessage.Login_Res res = data as NetMessage.Login_Res;
        
        // Any result other than LOGIN_SUCCESS is reported to onOpen as false.
        if (res.result == NetMessage.LoginResult.LOGIN_SUCCESS) {
            Debug.Log("login success !");
            if (onOpen != null) onOpen(true);
        } else {
            if (onOpen != null) onOpen(false);
        }
    }

    public void OnGetRank(System.Action<GameMode, int> callBack) {
        onGetRank = callBack;
    }
    /// <summary>
    /// 获得无尽模式 时间模式 步数模式 排名
    /// </summary>
    /// <param name="data"></param>
    void Rankings(ProtoBuf.IExtensible data) {
        NetMessage.Rankings ranks = data as NetMessage.Rankings;
        Debug.Log("------------get " + ranks.type + "  rank from server!  rank length "+
            ranks.ranks.Count +"--------------");
        
        for (int i = 0; i < ranks.ranks.Count; i++) {
            Debug.Log(ranks.ranks[i].position + ": " + ranks.ranks[i].acc + " ~ " + ranks.ranks[i].score);
        }
        Debug.Log("--------------------------------------------------------------");

        // The flag is set even for an empty reply, while SetRanks runs only for a non-empty one.
        // An empty list therefore keeps the stored ranks, and the callback receives a count of 0.
        rankModel.isRankChange = true;

        if (ranks.ranks.Count > 0) {
            rankModel.SetRanks(ranks.type, ranks.ranks, ranks.myrank);
        }
        

        if (onGetRank != null)
            onGetRank(RankModel.SwitchModeFormat(ranks.type), ranks.ranks.Count);
    }

    /// <summary>
    /// 回应传递关卡星值请求
    /// </summary>
    /// <param name="data"></param>
    void LevelPassRes(ProtoBuf.IExtensible data) {
        Debug.Log("get level rank from server!");
    }

    /// <summary>
    /// 得到服务器状态
    /// </summary>
    /// <param name="data"></param>
    void ServerStatus(ProtoBuf.IExtensible data) {
        NetMessage.server_status status = data as NetMessage.server_status;
        _serverStatus = status.status;
    }


    /// <summary>
    /// 发送关卡 关卡基本情况
    /// </summary>
    /// <param name="level"></param>
    /// <param name="callBack"></param>
    public void SendLevelData(int level,System.Action<GameMode, int> callBack = null) {
        PlayerVO playerVO = SingletonO<UserModel>.instance.playerVO;
        NetMessage.LevelPass levelPass = new NetMessage.LevelPass();
        
            print("send :" + level + " level to socket");
            levelPass.level = level;
            // level is 1-based: level 3 reads levelInfos[2], so levelInfos needs at least level
            // entries or the index throws.
            levelPass.star = playerVO.levelInfos[level - 1].star;
            levelPass.score = playerVO.levelInfos[level - 1].bestScore;
            levelPass.maxCombo = 100;
            levelPass.moveStep = 0;
            SingletonO<SocketService>.instance.SendToServer((ushort)NetMessage.pack.LEVEL_PASS, levelPass);
            // The callback waits in onGetRank until a RANKINGS reply arrives.
            OnGetRank(callBack);       
    }
    
    /// <summary>
    /// 发送询问 关卡排名
    /// </summary>
    /// <param name="level"></param>
    /// <param name="callBack"></param>
    public void AskLevelData(int level,System.Action<GameMode, int> callBack = null) {
        NetMessage.GetRankList getRankList = new NetMessage.GetRankList();

        
        print("ask :" + level + " level  rank info ");
        getRankList.level = level;
        // Asks for the level ranking from position 1, 10 entries, over the ALL range; the answer
        // arrives as a RANKINGS message.
        getRankList.type = NetMessage.RankType.LevelMode;
        getRankList.range = NetMessage.RankRange.ALL;
        getRankList.start = 1;
        getRankList.count = 10;
        SingletonO<SocketService>.instance.SendToServer((ushort)NetMessage.pack.GET_RANK, getRankList);
        OnGetRank(callBack);
    }
    /// <summary>
    /// 发送 请求 步数/时间/无尽模式 排行
    /// </summary>
    /// <param name="mode"></param>
    public void AskOtherData(GameMode mode) {
        NetMessage.GetRankList getRankList = new NetMessage.GetRankList();

        // Modes other than these three leave type at its default value.
        switch (mode) {
            case GameMode.DeathMode:
                getRankList.type = NetMessage.RankType.DeathMode;
                break;
            case GameMode.MoveMode:
                getRankList.type = NetMessage.RankType.MoveMode;
                break;
            case GameMode.TimeMode:
                getRankList.type = NetMessage.RankType.TimeMode;
                break;
        }

        getRankList.start = 1;
        getRankList.count = NetConfig.totalRankNum;
        getRankList.range = NetMessage.RankRange.ALL;

        // onGetRank is not changed here, so whichever callback was stored last receives this
        // reply.
        SingletonO<SocketService>.instance.SendToServer((ushort)NetMessage.pack.GET_RANK, getRankList);
    }
}
