using ProtoBuf;

namespace NetMessage {
    /// <summary>
    /// Best score of an endless (death, move or time) mode; sent with code 227.
    /// </summary>
    [ProtoContract]
    public class EndlessScore : IExtensible {
        [ProtoMember(1)] public int score;
        [ProtoMember(2)] public int maxCombo;
        [ProtoMember(3)] public RankType type;

        public EndlessScore() { }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
