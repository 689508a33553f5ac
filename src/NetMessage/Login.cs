using ProtoBuf;

namespace NetMessage {
    /// <summary>
    /// Login request (pack.LOGIN); the account names the player on the server.
    /// </summary>
    [ProtoContract]
    public class Login : IExtensible {
        [ProtoMember(1)] public string account;
        [ProtoMember(2)] public string deviceName;
        [ProtoMember(3)] public string deviceModel;
        [ProtoMember(4)] public string mac;
        [ProtoMember(5)] public Platform platform;

        public Login() { }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
