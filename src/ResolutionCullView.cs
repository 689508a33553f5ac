/*
 * An empty view whose behaviour comes only from UIBaseView.
 */
using UnityEngine;

public class ResolutionCullView : UIBaseView
{
}
