namespace NetMessage {
    /// <summary>
    /// Message codes: the ushort after the length in each frame (BinaryHand.ToBytes).
    /// </summary>
    public enum pack {
        SERVER_STATUS = 162,
        LOGIN_RES = 209,
        RANKINGS = 210,
        LOGIN = 225,
        LEVEL_PASS = 226,
        GET_RANK = 228,
    }
}
