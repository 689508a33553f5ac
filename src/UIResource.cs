/*
 * Name constants for UI resources, such as the rank animation that RecordCtrl spawns by path and
 * name.
 */
using UnityEngine;

public class UIResource  {

    public const string UI_TIP = "UITip";
    public const string UI_Popup = "Popup";
    public const string Record = "Record";
    public const string Star = "Star";
    public const string YourRankAnim = "YourRankAnim";
    public const string GameGuideTip = "GameGuideTip";

}
