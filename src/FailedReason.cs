/// <summary>
/// Reasons a run can fail, with implicit values 0, 1 and 2.
/// </summary>
public enum FailedReason
{ 
    POSSIBLE_MOVE_IS_ZERO,
    MOVE_STEP_IS_ZERO,
    TIME_IS_OUT
} 
