using System;
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using System.Threading;



/// <summary>
/// TcpClient wrapper: connects with a timeout, reads asynchronously in 16-byte chunks and passes
/// bytes to the message handler.
/// </summary>
public class TAsyncTcpClient : SocketDispose {

    private TcpClient client = new TcpClient();
    private NetworkStream stream;
    private AsyncCallback readCallback;
    private byte[] readBuf;
    private BinaryMessageHandler messageHandler;

    public BinaryMessageHandler message { get { return messageHandler; } }
    /// <summary>
    /// Each read takes at most 16 bytes, so larger frames arrive over several ReadComplete calls
    /// and are joined in BinaryMessageHandler.
    /// </summary>
    private static int MaxLength = 16;
    private Thread thread;

    //添加断线委托
    private event DISCONNECT disconnect;

    public TAsyncTcpClient() {
        if (messageHandler == null) {
            messageHandler = new BinaryMessageHandler(this);
        }
    }

    public override void SelfDispose() {
        readCallback = null;
        readBuf = null;
        if (stream != null) {
            stream.Close();
        }
        if (client != null){
         client.Close();
        }

        if (thread != null)
            thread.Abort();

        if (messageHandler != null) {
            messageHandler.Dispose();
        }
    }

    public void BeginConnect(string ip, int port, int seconds) {

    }

    /// <summary>
    /// Blocks the caller up to millSecondTimeOut ms while a worker thread runs the blocking
    /// TcpClient.Connect.
    /// </summary>
    public void Connect(string ip, int port, int millSecondTimeOut = 5000) {
        
        if (thread != null) {

            thread.Abort();
            thread = null;
        }
        try {
            bool connected = false;
            Exception exce = null;
            // connected and exce are written by the worker and read after Join without a lock.
            thread = new Thread(delegate() {
                try {
                    if (client != null) client.Close();
                    client = new TcpClient();
                    client.Connect(ip, port);
                    connected = true;
                } catch (Exception e) {
                    exce = e;
                }
            });
            thread.IsBackground = true;
            thread.Start();

            // A Join that returns before the timeout means the attempt finished; if it runs out,
            // connected stays false and this counts as a timeout.
            thread.Join(millSecondTimeOut);

            if (connected) {
                thread.Abort();


                stream = client.GetStream();

                if (messageHandler == null) {
                    messageHandler = new BinaryMessageHandler(this);
                }
                if (readCallback == null) {
                    readCallback = new AsyncCallback(ReadComplete);
                }
                // A new buffer is allocated on each connect because Close sets readBuf to null.
                readBuf = new byte[MaxLength];
                BeginRead();

                TcpEvent(TcpClientEvent.Connect_Result, true);
            }
            else {
                UnityEngine.Debug.Log("wocao,lian bu shang a!!!!");

                if (exce != null) {
                    thread.Abort();
                    thread = null;
                    Close();
                    // Rethrown so the outer catch reports both the exception and the timeout
                    // through one path.
                    throw exce;
                }
                thread.Abort();
                thread = null;
                Close();
                string msg = string.Format("TcpClient connection to {0}:{1} timed out ---{2} ms", ip, port, millSecondTimeOut);
                throw new TimeoutException(msg);
            }

        } catch (Exception e) {
            if (disconnect != null) disconnect(e.Message);
            TcpEvent(TcpClientEvent.Connect_Result, false);
        }
    }

    void TcpEvent(string type, bool result) {
        TcpClientEvent tcpconnectEvent = new TcpClientEvent();
        tcpconnectEvent.Type = type;
        tcpconnectEvent.result = result;

        DispatchEvent(tcpconnectEvent, string.Empty);
    }

    /// <summary>
    /// 异步读取. 
    /// </summary>
    public void BeginRead() {
        try {
            stream.BeginRead(readBuf, 0, readBuf.Length, readCallback, stream);
        } catch (IOException ex) {
            disconnect(ex.Message);
        }
    }

    /// <summary>
    /// 异步读取完成时调用.   
    /// </summary>
    private void ReadComplete(IAsyncResult ar) {
        try {
            int bytesRead;
            // The read is ended on the stream it began on: after a Close and a reconnect the field
            // holds the new stream, which an old read's failure must not touch. Locks on that stream
            // so EndRead and the zero-byte check do not overlap another use of it.
            NetworkStream readStream = (NetworkStream)ar.AsyncState;
            lock (readStream) {
                bytesRead = readStream.EndRead(ar);
                // Zero bytes means the peer closed; reading stops and BeginRead is not called again.
                if (bytesRead <= 0) { 
                    disconnect("Read 0 byte!");
                    return;
                }
            }

            byte[] bytes = new byte[bytesRead];
            Array.Copy(readBuf, 0, bytes, 0, bytesRead);

            // Parsing happens on this I/O thread; handlers still run later on the main thread.
            messageHandler.Write(bytes);

            BeginRead();
        } catch (Exception ex) {
            // A reset peer, or a Close while the read was pending, ends the reading here.
            if (disconnect != null) disconnect(ex.Message);
        }
    }

    /// <summary>
    /// 写入数据
    /// </summary>
    /// <param name="bytes"></param>
    public void WriteBytes(byte[] bytes) {
        //发送一次socket
        try {
            UnityEngine.Debug.Log(stream);
            stream.Write(bytes, 0, bytes.Length);

            UnityEngine.Debug.Log("socket send right!");
        }
        catch (Exception ex) {
            UnityEngine.Debug.Log("socket disconnect!");
            disconnect(ex.Message);
        }
    
    }

    /// <summary>
    /// 关闭 
    /// </summary>
    public void Close() {
        readCallback = null;
        readBuf = null;
        if (stream != null)
            stream.Close();
        // Fields are set to null so IsConnect returns false and a later Connect builds a new
        // TcpClient.
        stream = null;
        if (client != null) {
            client.Close();
           
        }
        client = null;
        if (thread != null){
            thread.Abort();
        }
        thread = null;
        
    }

    public void AddListener(DISCONNECT disconnectListener) {
        if (disconnect == null) {
            disconnect += disconnectListener;
        }
    }

    public void RemoveListener(DISCONNECT disconnectListener) {
        if (disconnect != null) {
            disconnect -= disconnectListener;
        }
    }
    public bool IsConnect {
        get {
            try {
                // Connected only reflects the last operation, so Poll and the bytes available check
                // whether the peer has closed.
                if (client != null && client.Client != null && client.Client.Connected) {
                    /* pear to the documentation on Poll:
                     * When passing SelectMode.SelectRead as a parameter to the Poll method it will return 
                     * -either- true if Socket.Listen(Int32) has been called and a connection is pending;
                     * -or- true if data is available for reading; 
                     * -or- true if the connection has been closed, reset, or terminated; 
                     * otherwise, returns false
                     */

                    // Detect if client disconnected
                    if (client.Client.Poll(0, SelectMode.SelectRead)) {
                        // Readable with no bytes available, and still readable, means the connection
                        // was closed; bytes that the reader thread took in between leave it unreadable.
                        // (A blocking one-byte peek here waited for ever when the reader took them.)
                        if (client.Client.Available == 0 && client.Client.Poll(0, SelectMode.SelectRead)) {
                            // Client disconnected
                            UnityEngine.Debug.Log("seek no data ,so the socket is disConnected!");
                            return false;
                        } else {
                            return true;
                        }
                    } else {
                        return true;
                    }
                } else
                    return false;
            } catch {
                // Any socket error counts as disconnected.
                return false;
            }
        }
    }


}
