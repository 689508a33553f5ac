/*
 * Rank list scope; ALL, with code 0, is the only value.
 */
namespace NetMessage {
    public enum RankRange {
        ALL = 0,
    }
}
