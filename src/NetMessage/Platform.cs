/*
 * Client platform kinds, each pinned to a numeric code from 0 to 4.
 */
namespace NetMessage {
    public enum Platform {
        MAC = 0,
        PC = 1,
        WEB = 2,
        IOS = 3,
        ANDROID = 4,
    }
}
