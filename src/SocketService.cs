/*
 * Thin layer over one SocketManager. It turns the TcpClientEvent connect result into a bool passed
 * to onConnectResult. AddRecListener<T> registers both the response type and the listener for a
 * code, and BinaryMessageHandler needs both before it delivers that code.
 */
using UnityEngine;
using System;

public class SocketService : SocketDispose {
    private SocketManager _socketManager;

    public Action<bool> onConnectResult;

    public SocketService() {
        if (_socketManager == null) {
            _socketManager = new SocketManager();
        }
        _socketManager.AddEventListener(TcpClientEvent.Connect_Result, ConnectResult);
        
    }

    public bool IsConnect { get { return _socketManager.IsConnect; } }
    public override void SelfDispose() {
        _socketManager.Dispose();
    }

    /// <summary>
    /// 连接结果
    /// </summary>
    /// <param name="evt"></param>
    public void ConnectResult(FLEventBase evt) {
        // The cast expects every event arriving here to be a TcpClientEvent.
        bool result = ((TcpClientEvent)evt).result;
        if (onConnectResult != null)
            onConnectResult(result);
    }

    /// <summary>
    /// 连接服务器
    /// </summary>
    /// <param name="ip"></param>
    /// <param name="port"></param>
    public void Connect(string ip, int port) {
        _socketManager.Connect(ip, port);
    }

    public void SendToServer(ushort param, ProtoBuf.IExtensible data) {
        _socketManager.SendToSever(param, data);
    }

    void InitSCProtos() {
        
    }


    /// <summary>
    /// 关闭连接
    /// </summary>
    public void CloseConnect() {
        _socketManager.Close();
        // Close aborts the connect thread and closes the client; SelfDispose then disposes the
        // TAsyncTcpClient itself.
        _socketManager.SelfDispose();
    }

    public void AddRecListener<T>(ushort type, SC_DELEGATE callBack, bool unique = true) where T : ProtoBuf.IExtensible {
        // AddProtoType keeps the first type for a code, so a later call with a different T for the
        // same code changes only the listener.
        _socketManager.AddProtoType(type, typeof(T));
        _socketManager.AddRecListener(type, callBack, unique);
    }
}
