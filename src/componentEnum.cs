/// <summary>
/// Anchor choices; None is the default value, 0.
/// </summary>
public enum AnchorPoint
{
    None ,
    Middle ,
    LeftBottom,
}

public enum AnimType
{
    Click ,
    Idle,
}
