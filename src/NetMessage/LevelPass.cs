/*
 * Protobuf-net contract for one level result: level, star, score, maxCombo and moveStep as ints at
 * tags 1 to 5, with a private extension store that keeps any fields read but not declared here.
 */
using ProtoBuf;

namespace NetMessage {
    /// <summary>
    /// A passed level's record (pack.LEVEL_PASS).
    /// </summary>
    [ProtoContract]
    public class LevelPass : IExtensible {
        [ProtoMember(1)] public int level;
        [ProtoMember(2)] public int star;
        [ProtoMember(3)] public int score;
        [ProtoMember(4)] public int maxCombo;
        [ProtoMember(5)] public int moveStep;

        public LevelPass() { }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
