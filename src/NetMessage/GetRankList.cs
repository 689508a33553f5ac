using ProtoBuf;

namespace NetMessage {
    /// <summary>
    /// Asks for count ranks from position start (1-based) of one rank list (pack.GET_RANK); level is
    /// set only with RankType.LevelMode (NetCache.AskLevelData).
    /// </summary>
    [ProtoContract]
    public class GetRankList : IExtensible {
        [ProtoMember(1)] public int level;
        [ProtoMember(2)] public int start;
        [ProtoMember(3)] public int count;
        [ProtoMember(4)] public RankType type;
        [ProtoMember(5)] public RankRange range;

        public GetRankList() { }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
