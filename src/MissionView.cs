/*
 * A view with no members of its own; all its behaviour comes from UIBaseView.
 */
using UnityEngine;

public class MissionView : UIBaseView
{
}
