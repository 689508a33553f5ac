using System;
using System.IO;
using ProtoBuf.Meta;

/// <summary>
/// protobuf-net body codec: the stream holds exactly one message body, no length prefix (the frame
/// length is BinaryHand's).
/// </summary>
public class SockSerializer {
    private readonly RuntimeTypeModel model = RuntimeTypeModel.Default;

    public void Serialize(Stream dest, object value) {
        model.Serialize(dest, value);
    }

    /// <summary>
    /// Reads to the end of the stream into the given instance (fields absent from the body keep
    /// their values) and returns it.
    /// </summary>
    public object Deserialize(Stream source, object value, Type type) {
        return model.Deserialize(source, value, type);
    }

    public bool CanSerialize(Type type) {
        return model.CanSerialize(type);
    }
}
