namespace NetMessage {
    /// <summary>
    /// Which rank list: one per GameMode that has ranks (RankModel.SwitchModeFormat).
    /// </summary>
    public enum RankType {
        LevelMode = 0,
        DeathMode = 1,
        MoveMode = 2,
        TimeMode = 3,
    }
}
