/// <summary>
/// Finger animation numbers for GameGuideController.ShowFingerAction ("shouzhi_" + number).
/// </summary>
public class FingerType
{
    // The pointing finger, the clip ShowFingerPoint plays.
    public const int point = 1;
}
