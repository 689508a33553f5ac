/*
 * Protobuf-net contract carrying one LoginResult at tag 1; the extension store keeps any fields
 * the class does not declare.
 */
using ProtoBuf;

namespace NetMessage {
    /// <summary>
    /// Login reply (pack.LOGIN_RES).
    /// </summary>
    [ProtoContract]
    public class Login_Res : IExtensible {
        [ProtoMember(1)] public LoginResult result;

        public Login_Res() { }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
