/// <summary>
/// Handler signature that receives a protobuf-net IExtensible message.
/// </summary>
public delegate void SC_DELEGATE(ProtoBuf.IExtensible data);
