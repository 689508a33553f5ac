/*
 * Protobuf-net contract with one status string at tag 1; the extension store keeps any fields it
 * does not declare.
 */
using ProtoBuf;

namespace NetMessage {
    /// <summary>
    /// Server status text (pack.SERVER_STATUS).
    /// </summary>
    [ProtoContract]
    public class server_status : IExtensible {
        [ProtoMember(1)] public string status;

        public server_status() { }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
