using System.Collections.Generic;
using ProtoBuf;

namespace NetMessage {
    /// <summary>
    /// A rank list reply (pack.RANKINGS) and the asking player's own rank.
    /// </summary>
    [ProtoContract]
    public class Rankings : IExtensible {
        [ProtoMember(1)] public RankType type;
        [ProtoMember(2)] public List<RankUnit> ranks = new List<RankUnit>();
        [ProtoMember(3)] public RankUnit myrank;

        public Rankings() { }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
