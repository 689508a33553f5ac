/*
 * Protobuf-net contract for a rank row: position, acc, score, maxCombo, star and repeated titles
 * at tags 1 to 6, with an extension store for undeclared fields.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace NetMessage {
    /// <summary>
    /// One row of a rank list; position is 1-based.
    /// </summary>
    [ProtoContract]
    public class RankUnit : IExtensible {
        [ProtoMember(1)] public int position;
        [ProtoMember(2)] public string acc;
        [ProtoMember(3)] public int score;
        [ProtoMember(4)] public int maxCombo;
        [ProtoMember(5)] public int star;
        /// <summary>
        /// Starts empty, so a row with no titles gives an empty list rather than null.
        /// </summary>
        [ProtoMember(6)] public List<string> titles = new List<string>();

        public RankUnit() { }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
