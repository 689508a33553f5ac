/*
 * Login screen that saves the last typed name in PlayerPrefs and enables the start button only for
 * an acceptable name. StartGame opens NetCache; the connection result from SocketService is stored
 * in connectStatues and handled in LateUpdate on a later frame. There a message is shown and, when
 * connected, a Login carrying the typed name is sent. LoginCallBack answers LOGIN_RES: on success
 * it hides this view and shows MainMenuView.
 */
using UnityEngine;
using ProtoBuf;
using NetMessage;

public class LoginInView : UIBaseView
{
    public UIButton btnStartGame;
    public UIButton btnBack;

    public UIInput iptName;

    bool mIsInited = false;

    /// <summary>
    /// −1 means no result pending, 0 means failed and 1 means connected; LateUpdate sets it back to
    /// −1 after handling it.
    /// </summary>
    private int connectStatues = -1;


    public void Start()
    {
        SingletonO<SocketService>.instance.onConnectResult += OnConnectResult;

        SingletonO<SocketService>.instance.AddRecListener<NetMessage.Login_Res>((ushort)NetMessage.pack.LOGIN_RES, LoginCallBack, true);

        mIsInited = false;
        

        string username = PlayerPrefs.GetString("userName");
        if(!string.IsNullOrEmpty(username))
        {
            iptName.label.text = username;
        }
        else
        {
            // mIsInited is still false here, so without a saved name the start button begins
            // disabled.
            TypeNameChanged();
        }
        
       
        iptName.onChange.Add(new EventDelegate(this, "TypeNameChanged"));

        btnStartGame.onClick.Add(new EventDelegate(this, "StartGame"));

        mIsInited = true;
    }

    void OnConnectResult(bool isConnected)
    {
        if (isConnected)
        {
            Debug.Log("connect successfully!");
            connectStatues = 1;
        }
        else
        {
            Debug.Log("connect failed!");
            connectStatues = 0;
        }
    }

    void LateUpdate()
    {
        if (connectStatues == -1)
            return;

        if (connectStatues == 0)
        {
            GUIUtil.ShowText("?????", 2f, 1f);
            connectStatues = -1;
            return;
        }
        else
        {
            print("connected~");
            GUIUtil.ShowText("?????", 2f, 1f);
            // The flag is reset before sending, so the reply to this login finds it at −1 in
            // LoginCallBack.
            connectStatues = -1;

            NetMessage.Login param = new NetMessage.Login();
            param.account = iptName.label.text;

            SingletonO<SocketService>.instance.SendToServer((ushort)NetMessage.pack.LOGIN, param);
        }
    }

    void TypeNameChanged()
    {
        // The button is disabled when the label text is exactly one character long, or while Start
        // has not finished.
        if (iptName.label.text.Length == 1 || !mIsInited)
        {
            print("Name is Null, can't start Game!");
            btnStartGame.isEnabled = false;
            return;
        }



        btnStartGame.isEnabled = true;
    }

    public void StartGame()
    {
        // The name is saved before the connection opens, so Start fills it in next time.
        PlayerPrefs.SetString("userName", iptName.label.text);

        NetCache.instance.Open();
    }

    private void LoginCallBack(ProtoBuf.IExtensible data)
    {
        UnityEngine.Debug.Log("get login  message  from server!");
        Login_Res res = data as Login_Res;
        // Any result other than LOGIN_SUCCESS leaves this view shown with no feedback. So does the
        // answer to NetCache's device login when it comes before LateUpdate has sent the typed name.
        if (res.result == LoginResult.LOGIN_SUCCESS && connectStatues == -1)
        {
            UnityEngine.Debug.Log("login success !");
            Hide();
            SingletonM<UIManager>.instance.GetUIComponent<MainMenuView>().Show();

            print("Hello, " + iptName.label.text + " !,now you can start the game!");
        }
    }


}
