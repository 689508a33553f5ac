namespace NetMessage {
    /// <summary>
    /// Failure is 0, so a reply without a result counts as failed.
    /// </summary>
    public enum LoginResult {
        LOGIN_FAIL = 0,
        LOGIN_SUCCESS = 1,
    }
}
