/*
 * Wraps a UIPanel so callers can set its starting render queue or depth; TweenPlayForward sets the
 * queue first, then runs the parameterless TweenPlayForward.
 */
using UnityEngine;

public class BgCullView : UIBaseView {

	public UIPanel panel;

    public void TweenPlayForward(int renderQueue)
    {
        panel.startingRenderQueue = renderQueue;
        TweenPlayForward();
    }

    public void SetRenderQueue(int renderQueue)
    {
        panel.startingRenderQueue = renderQueue;
    }

	public void SetDepth(int depth){
		panel.depth = depth;
	}

    void OnClick()
    {
        
    }
}
