/*
 * Turns objects into strings and back. The binary path uses BinaryFormatter and carries the bytes
 * as Base64 text. The XML path uses an XmlSerializer for type T and carries UTF-8 text. Each
 * deserializer reads only what its matching serializer produced. The UTF-8 helpers convert between
 * strings and byte arrays for the XML path.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.Xml;
using System.Text;


public class SerializeUtil
{
    #region 二进制序列化

    /// <summary>
    /// 二进制序列化
    /// </summary>
    public static string BinarySerialize<T>(object pObject)
    {
        // A null object gives a null string; BinaryDeserialize cannot take that back, since
        // FromBase64String throws on null.
        if (pObject == null)
            return null;
        MemoryStream _Memory = new MemoryStream();
        BinaryFormatter _BinaryFormatter = new BinaryFormatter();
        _BinaryFormatter.Serialize(_Memory, pObject);
        // Rewinds the stream, which the serializer left at its end, so Read copies from the first
        // byte.
        _Memory.Position = 0;
        byte[] _x = new byte[_Memory.Length];
        _Memory.Read(_x, 0, (int)_Memory.Length);
        _Memory.Close();
        return System.Convert.ToBase64String(_x);
    }

    /// <summary>
    /// 二进制反序列化
    /// </summary>
    public static T BinaryDeserialize<T>(string str)
    {
        byte[] bytes = System.Convert.FromBase64String(str);
        if (bytes == null)
            return default(T);
        // 把本地数据还原成对象
        MemoryStream memStream = new MemoryStream(bytes);
        memStream.Position = 0;
        BinaryFormatter binFormat = new BinaryFormatter();
        T resObject = (T)binFormat.Deserialize(memStream);
        memStream.Close();
        return resObject;
    }

    #endregion

    #region xml序列化

    /// <summary>
    /// XML序列化
    /// </summary>
    public static string XMLSerialize<T>(object pObject)
    {
        string XmlizedString = string.Empty;
        MemoryStream _Memory = new MemoryStream();
        // The XML shape comes from T, so pObject must be a T or a type derived from it.
        XmlSerializer _xs = new XmlSerializer(typeof(T));
        XmlTextWriter _XmlText = new XmlTextWriter(_Memory, System.Text.Encoding.UTF8);
        _xs.Serialize(_XmlText, pObject);

        // The bytes are read from the writer's underlying MemoryStream.
        _Memory = (MemoryStream)_XmlText.BaseStream;
        XmlizedString = Utf8ByteArrayToString(_Memory.ToArray());
        return XmlizedString;
    }
    /// <summary>
    /// XML反序列化
    /// </summary>
    public static T XMLDesialize<T>(string str)
    {
        XmlSerializer _xs = new XmlSerializer(typeof(T));
        MemoryStream _Memory = new MemoryStream(StringToUTF8ByteArray(str));
        XmlReaderSettings _Settings = new XmlReaderSettings();
        // With no resolver, external resources referenced by the XML are not fetched while
        // reading.
        _Settings.XmlResolver = null;
        XmlReader _Reader = XmlReader.Create(_Memory, _Settings);
        return (T)_xs.Deserialize(_Reader);
    }

    #endregion

    #region 相关转换

    public static string Utf8ByteArrayToString(byte[] characters)
    {

        // The default-constructed UTF8Encoding replaces invalid bytes instead of throwing.
        UTF8Encoding encoding = new UTF8Encoding();
        string constructedString = encoding.GetString(characters);
        return (constructedString);
    }


    public static byte[] StringToUTF8ByteArray(string pXmlString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }

    #endregion
}
