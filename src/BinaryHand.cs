/*
 * Builds outgoing frames of three parts. The first is a little-endian ushort length, equal to the
 * payload size plus SocketManager.OFFSET. Next comes a two-byte code, written as one ushort or as
 * two single bytes. The payload follows. BinaryMessageHandler.ReadNext splits incoming data by
 * this same header.
 */
using System.Linq;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;

class BinaryHand {

    private static uint tempID = 0;

    public BinaryHand() {
    }

    public static byte[] ToBytes(ushort requestCode, uint clientId, byte[] dataBytes) {
        MemoryStream memoryStream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(memoryStream);

        // Length counts the two code bytes and the payload but not itself: a 10-byte payload gives
        // 12 and a 14-byte frame. The ushort cast keeps only the low 16 bits, so payloads fit up
        // to 65533 bytes.
        ushort length = (ushort)((dataBytes != null ? dataBytes.Length : 0) + SocketManager.OFFSET);

        writer.Write(length);
        writer.Write(requestCode);
        if (dataBytes != null) {
            writer.Write(dataBytes);
        }
        byte[] result = memoryStream.ToArray();
        writer.Close();
        memoryStream.Close();
        return result;
    }
    
    /// <summary>
    /// 协议格式： | 数据包长度：2位 | 协议编号param：1位 | 协议参数value ：1位 | 数据 |
    /// </summary>
    /// <param name="requestCode"></param>
    /// <param name="param"></param>
    /// <param name="clientId"></param>
    /// <param name="dataBytes"></param>
    /// <returns></returns>
    public static byte[] ToBytes(byte requestCode, byte param, uint clientId, byte[] dataBytes) {
        MemoryStream memoryStream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(memoryStream);

        ushort length = (ushort)((dataBytes != null ? dataBytes.Length : 0) + SocketManager.OFFSET);
        writer.Write(length);
        // The two single bytes fill the same two-byte slot as the ushort code. The receiver reads
        // them back as one little-endian ushort, with requestCode as its low byte.
        writer.Write(requestCode);
        writer.Write(param);
        if (dataBytes != null) {
            
            writer.Write(dataBytes);
        }
        byte[] result = memoryStream.ToArray();
        writer.Close();
        memoryStream.Close();
        return result;
    }

    public static byte[] ToBytes(PacketType packet, LoginPacket param, uint clientId, byte[] dataBytes) {
        // Casts both enums to byte and builds the frame with the byte overload.
        return ToBytes((byte)packet, (byte)param, clientId, dataBytes);
    }

}
