/*
 * Owns one TAsyncTcpClient and runs its connection attempts on a background thread. It
 * re-dispatches the client's connect-result event to its own listeners. Sends, receive listeners
 * and response types are passed on to the client's message handler. Its constants fix the frame
 * header shared by BinaryHand and BinaryMessageHandler.
 */
using System;
using System.Threading;
using UnityEngine;



public class SocketManager :SocketDispose {


    public static readonly byte TH_HEADER;
    /// <summary>
    /// Full header size: a 2-byte length plus a 2-byte code. A frame is never parsed from fewer
    /// bytes.
    /// </summary>
    public static readonly ushort PREFIX_LENGTH = 4;
    /// <summary>
    /// The length field is payload plus this value: it counts the code but not itself, so a 10-byte
    /// payload is sent as 12.
    /// </summary>
    public static readonly ushort OFFSET = 2;

    public static event DISCONNECT disconnect;

    private TAsyncTcpClient tasyncTcpClient;
    private string ip;
    private int port;
    private Thread thread;

    public SocketManager() {
        initTcp();
    }

    /// <summary>
    /// False until a client exists.
    /// </summary>
    public bool IsConnect { get { if (tasyncTcpClient != null)return tasyncTcpClient.IsConnect; else return false; } }


    void initTcp() {
        if (tasyncTcpClient == null) {
            tasyncTcpClient = new TAsyncTcpClient();
            tasyncTcpClient.AddEventListener(TcpClientEvent.Connect_Result, connectResult);
        }
    }
    public override void SelfDispose() {
        tasyncTcpClient.Dispose();
    }

    public void Connect(string ip, int port) {
        // ip and port are stored even when already connected, so the parameterless Connect reuses
        // the latest values.
        this.ip = ip;
        this.port = port;
        
        
        if (IsConnect)
            return;
        if (thread != null) {
            // Any earlier connect thread is stopped before a new one starts.
            thread.Abort();

            thread = null;
        }

        if (thread == null) {
            thread = new Thread(TryConnect);
            thread.IsBackground = true;
        }
        thread.Start();


    }

    void connectResult(FLEventBase e) {
        DispatchEvent(e, string.Empty);
    }

    private void TryConnect() {

        tasyncTcpClient.AddListener(Disconnect);
        // TAsyncTcpClient.AddListener adds only when no handler is set, so repeated attempts do
        // not stack Disconnect. Each attempt waits up to 2000 ms.
        tasyncTcpClient.Connect(ip, port, 2000);
    }

    /// <summary>
    /// Closes the client, which makes IsConnect false, and connects it again to the last ip and
    /// port; its message handler and listeners stay.
    /// </summary>
    public void Connect() {
        if (tasyncTcpClient != null) {
            tasyncTcpClient.Close();
        }
        Connect(ip, port);
    }

    public void Close() {
        if (tasyncTcpClient != null) {
            // With the listener removed, a pending read that fails after this close finds no
            // disconnect handler to call.
            tasyncTcpClient.RemoveListener(Disconnect);
            tasyncTcpClient.Close();
            if (thread != null) {
                UnityEngine.Debug.Log("close connect thread");

                thread.Abort();
                thread = null;
            }
        }
    }

    public void Disconnect(string msg) {
        UnityEngine.Debug.Log("SocketManager 152: Disconnected!");
    }
    

    /// <summary>
    /// 发送到服务器
    /// </summary>
    /// <param name="param"></param>
    /// <param name="data"></param>
    public void SendToSever(ushort param, ProtoBuf.IExtensible data) {

        // When not connected the data is not queued: the client is closed and the message is
        // dropped.
        if (IsConnect)
            tasyncTcpClient.message.SendToServer(data, param);
        else {
            tasyncTcpClient.Close();
            UnityEngine.Debug.Log("socket disconnect!");
        }
    }

    public void AddRecListener(ushort param, SC_DELEGATE listener, bool unique = true) {
        tasyncTcpClient.message.AddRecListener(param, listener, unique);
    }

    public void AddProtoType(ushort packet, Type type) {
        tasyncTcpClient.message.AddProtoType(packet, type);
    }     
}
