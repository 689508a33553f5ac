//Binary 的处理器
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using System.Linq;
using System.IO;
using System.Text;
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// 接受消息之后的处理
/// </summary>
public class BinaryMessageHandler :SocketDispose{

    /// <summary>
    /// Bytes received but not yet consumed as whole frames. ReadNext removes each fully read frame
    /// from the front, so any partial frame waits here for the next Write.
    /// </summary>
    List<byte> bytesList;
    /// <summary>
    /// Parsed messages wait here until the Unity update signal runs their handlers on the main
    /// thread; the network thread enqueues and the main thread dequeues, each under its lock.
    /// </summary>
    private Queue<DelegateCallBack> deleCallBacks;
    
    /// <summary>
    /// Outgoing frames go through this client's WriteBytes. The parameterless constructor leaves it
    /// null.
    /// </summary>
    private TAsyncTcpClient tcpClient;

    public BinaryMessageHandler(TAsyncTcpClient tcpClient) {
        writeStream = new MemoryStream();
        readStream = new MemoryStream();
        helperBytesList = new List<byte>();
        serializer = new SockSerializer();
        respTypeDic = new Dictionary<ushort, Type>();
        delegateDic = new Dictionary<ushort, SC_DELEGATE>();

        this.bytesList = new List<byte>();
        deleCallBacks = new Queue<DelegateCallBack>();
        this.tcpClient = tcpClient;

        // Queued callbacks run only from update, so this subscription is what delivers responses
        // to their listeners. The parameterless constructor below does not subscribe.
        MonoHelper.instance.updateSignal.Connect(update);
    }


    public BinaryMessageHandler() {
        writeStream = new MemoryStream();
        readStream = new MemoryStream();
        helperBytesList = new List<byte>();
        serializer = new SockSerializer();
        respTypeDic = new Dictionary<ushort, Type>();
        delegateDic = new Dictionary<ushort, SC_DELEGATE>();

        this.bytesList = new List<byte>();
        deleCallBacks = new Queue<DelegateCallBack>();
    }


    public override void SelfDispose() {
    }

    /// <summary>
    /// Entry point for raw bytes from the socket reader. An empty buffer is ignored; anything else
    /// is appended and parsed at once.
    /// </summary>
    public void Write(byte[] buf) {
        if (buf.Length > 0 ) {
            bytesList.AddRange(buf);
            ReadNext();
            
        }
    }
    
    protected bool ReadNext() {
        // A frame header is 4 bytes (2-byte length, 2-byte code), so parsing starts only once that
        // many are buffered.
        bool running = bytesList.Count >= SocketManager.PREFIX_LENGTH;

        byte[] buf = bytesList.ToArray();
        MemoryStream memoryStream = new MemoryStream(buf);
        BinaryReader reader = new BinaryReader(memoryStream);
        var fromPosition = 0;

        while (running) {
            // The reader sits at fromPosition here: either at the start, or just past the previous
            // frame that ReadBytes consumed.
            int packagelength = reader.ReadUInt16();
            if (packagelength < SocketManager.OFFSET) {  //包头长度无效，丢弃缓存的数据
                fromPosition = buf.Length;
                running = false;
                break;
            }
            int length = packagelength - SocketManager.OFFSET;
            // Reading the code moves past the 4-byte header, so the check below compares only the
            // payload length with what remains.
            int requestCode = reader.ReadUInt16();
            

            // Example: 18 buffered bytes whose first length field is 12 hold a 10-byte payload.
            // After the header 14 bytes remain, so the 14-byte frame is read and fromPosition
            // becomes 14. The 4 bytes left start the next pass.
            if (memoryStream.Length - memoryStream.Position >= length) {
                // Rewinds to the frame start so the bytes passed on include the header, which
                // ReadPackage reads again.
                memoryStream.Position = fromPosition;
                byte[] responseBytes = reader.ReadBytes(length + SocketManager.PREFIX_LENGTH);
                fromPosition = fromPosition + length + SocketManager.PREFIX_LENGTH;

                ReadPackage(responseBytes);

                if (memoryStream.Length - fromPosition < SocketManager.PREFIX_LENGTH) {  //剩下的不够包头，停止ReadNext
                    running = false;
                }
            }
            else {
                // Incomplete payload: the frame's header stays in bytesList and is read again when
                // more bytes arrive.
                running = false;
            }
        }

        // Drops only what was consumed, or everything after an invalid length; the rest stays for
        // the next Write.
        bytesList.RemoveRange(0, fromPosition);
        reader.Close();
        memoryStream.Close();

        return running;
    }
   
    /// <summary>
    /// Takes one whole frame, header included, and passes its code and payload on.
    /// </summary>
    public void ReadPackage(byte[] bytes) {
        MemoryStream memoryStream = new MemoryStream(bytes);
        memoryStream.Position = 0;
        BinaryReader reader = new BinaryReader(memoryStream, Encoding.UTF8);

        ushort packagelength = reader.ReadUInt16();

        ushort requestCode = reader.ReadUInt16();

        int length = packagelength - SocketManager.OFFSET;
        byte[] responseBytes = reader.ReadBytes(length);

        reader.Close();
        memoryStream.Close();

        ResponseHandler(requestCode, responseBytes);
    }

    public void ResponseHandler(ushort param, byte[] respBytes) {
        // Frames with the SERVER_STATUS code are returned before any lookup.
        if (param == (ushort)NetMessage.pack.SERVER_STATUS) return;

        // Codes with no registered type are dropped here.
        if (!respTypeDic.ContainsKey(param)) {
            return;
        }
        Type type = respTypeDic[param];
        
        if (type == null) {
            return;
        }
        IExtensible data = Activator.CreateInstance(type) as IExtensible;
        data = ParseNetInfo(data, respBytes);

        DelegateCallBack deleCallBack;
        // The fields are set explicitly after getting the object, so a reused pooled instance
        // carries this frame's data and delegate. delegateDic must also hold the code, or the
        // indexer throws; SocketService.AddRecListener registers both.
        deleCallBack = (DelegateCallBack)ObjectPool.getObject(typeof(DelegateCallBack), data, delegateDic[param]);
        deleCallBack.delegat = delegateDic[param];
        deleCallBack.data = data;
        // This runs on the thread that called Write, while update drains the queue on the signal,
        // so both sides lock it.
        lock (deleCallBacks) deleCallBacks.Enqueue(deleCallBack);
    }

    /// <summary>
    /// Runs each queued callback in arrival order and returns it to the pool after it has executed.
    /// </summary>
    private void update(params object[] parameters) {
        while (deleCallBacks.Count > 0) {
            DelegateCallBack deleCallBack;
            lock (deleCallBacks) deleCallBack = deleCallBacks.Dequeue();
            deleCallBack.excute();
            ObjectPool.addToPool(deleCallBack);
        }
    }

    /// <summary>
    /// With unique, the first delegate in the invocation list is removed before the new one is
    /// added. A single existing handler A is therefore replaced, while with A and B registered the
    /// result is B plus the new one. Without unique the listener is simply appended.
    /// </summary>
    public void AddRecListener(ushort param, SC_DELEGATE listener, bool unique = true) {
        if (delegateDic.ContainsKey(param)) {
            SC_DELEGATE del = delegateDic[param];
            if (unique) {
                del -= (SC_DELEGATE)del.GetInvocationList()[0];
            }
            del += listener;
            delegateDic[param] = del;
        } else {
            delegateDic[param] = new SC_DELEGATE(listener);
        }
    }

    /// <summary>
    /// Serializes the message, frames it, and writes it synchronously on the caller's thread.
    /// </summary>
    public void SendToServer(ProtoBuf.IExtensible data, ushort param) {
        tcpClient.WriteBytes(getSendBytes(data, param));
    }  


    protected MemoryStream writeStream;
    protected MemoryStream readStream;
    private List<byte> helperBytesList;

    protected SockSerializer serializer;

    //用于使包列表的大小保持为当前实际的长度,多长的数据产生1024的buffer
    protected int byteLength;

    protected Dictionary<ushort, Type> respTypeDic;

    protected Dictionary<ushort, SC_DELEGATE> delegateDic;
    /// <summary>
    /// Reuses one stream for every response: SetLength(0) drops the previous message, and Position
    /// 0 lets Deserialize read from the start.
    /// </summary>
    protected void PrepareReader(byte[] bytes) {
        if (readStream == null) {
            readStream = new MemoryStream(bytes);
        }
        readStream.SetLength(0);
        readStream.Write(bytes, 0, bytes.Length);

        readStream.Position = 0;
    }

    protected void ReleaseReader() {
        readStream.Flush();
    }

    protected T parseServerData<T>(byte[] bytes) where T : IExtensible {
        PrepareReader(bytes);

        // The result object comes from ObjectPool rather than being constructed here.
        T info = (T)ObjectPool.getObject(typeof(T));
        serializer.Deserialize(readStream, info, typeof(T));

        ReleaseReader();

        return info;
    }
    protected IExtensible parseServerData(IExtensible data, byte[] bytes) {
        // Throws before touching the stream when the serializer reports it cannot handle this
        // type. Otherwise the given instance is filled and returned.
        if (!serializer.CanSerialize(data.GetType())) {
            throw new Exception("cannot parse data");
        }
        PrepareReader(bytes);

        serializer.Deserialize(readStream, data, data.GetType());

        ReleaseReader();

        return data;
    }

    protected byte[] parseDataForServer(IExtensible data) {
        PrepareWriter();

        serializer.Serialize(writeStream, data);

        byteLength = Convert.ToInt32(writeStream.Length);
        // GetBuffer returns the whole internal array, unused capacity included, so the list is cut
        // back to Length. For example, with a 256-byte buffer and 37 bytes written, 219 trailing
        // bytes are removed.
        helperBytesList.AddRange(writeStream.GetBuffer());

        helperBytesList.RemoveRange(byteLength, helperBytesList.Count - byteLength);
        byte[] sendBytes = helperBytesList.ToArray();

        ReleaseWriter();

        return sendBytes;
    }

    protected void PrepareWriter() {
        if (writeStream == null) {
            writeStream = new MemoryStream();
        }
    }

    /// <summary>
    /// Closing and nulling the stream makes PrepareWriter build a new one for each send. Clearing
    /// the list keeps one message's bytes out of the next.
    /// </summary>
    protected void ReleaseWriter() {
        writeStream.Close();
        writeStream = null;
        helperBytesList.Clear();
    }
    //////////////////////////////////////////////////////////public

    public byte[] getSendBytes(IExtensible data, ushort param) {
        // Gives a frame of a ushort length (payload plus 2), the ushort code, then the payload.
        return BinaryHand.ToBytes(param, 0, parseDataForServer(data));
    }
    public IExtensible ParseNetInfo<T>(byte[] respBytes) where T  : IExtensible {
        return parseServerData<T>(respBytes);
    }
    public IExtensible ParseNetInfo(IExtensible data, byte[] respBytes) {
        return parseServerData(data, respBytes);
    }

    /// <summary>
    /// 添加反序列化的类型
    /// </summary>
    /// <param name="packet"></param>
    /// <param name="protoType"></param>
    public void AddProtoType(ushort packet, Type protoType) {
        // The first type registered for a code is kept; later calls for the same code change
        // nothing.
        if (!respTypeDic.ContainsKey(packet)) {
            respTypeDic.Add(packet, protoType);
        }
    }

    protected void initMappingType() {
        
    }



    /// <summary>
    /// Each enum member's name is loaded as a type name, ignoring case, and keyed by the member's
    /// value. Dictionary.Add throws on a repeated key.
    /// </summary>
    private void map(Dictionary<byte, Type> maps, Type em) {
        string[] names = Enum.GetNames(em);
        for (int i = 0; i < names.Length; i++) {
            Type typ = Type.GetType(names[i], true, true);
            if (typ != null) {
                maps.Add((byte)Enum.Parse(em, names[i]), typ);
            }
        }
    }

    
    protected void initMappingDelegate() {

    }

    protected void generateDelegate(byte type) {

    }

    protected Dictionary<byte, Type> generateType(byte type) {
        
        return null;
    }
    
}
