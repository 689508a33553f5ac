/*
 * Drives a tk2d camera over a bounded map: zoom goes through the first resolution override, and
 * panning moves the transform. scaleTo may re-anchor on a screen point, clamps the scale, then
 * snaps the position back inside bounds via checkOutOfBound. scrollTo clamps a target that Update
 * lerps toward. checkScale eases an override scale that lies outside MIN_RSCALE..MAX_RSCALE back
 * into that range by 0.01 per tween call, re-clamping the position on each step. Start must run
 * first, since it caches the camera and transform that the other methods read.
 */
using UnityEngine;

public class CameraControl : BaseBehaviour {
	
	//景深缩放比
	private float _needScale = 0.5f;

	public float needScale
	{
		get { return _needScale; }
	}
	
	private tk2dCamera _tkCamera;

	public tk2dCamera tkCamera
	{
		get{ return _tkCamera; }
	}

	private Transform _trans;

	public Vector3 targetPos
	{
		get{ return _targetPos; }
	}
	
	private Vector3 _targetPos;

	private bool _enableScroll;

	private Rect stageWH;
	
	private Vector2 _lastOffset;

	private bool _scale;

	private Vector2 _offset;

	private Vector3 _pos;

	private Vector2 mapSize;

	private Vector2 screenSize;
	
	/// <summary>
	/// MIN_SCALE and MAX_SCALE bound any scale passed to scaleTo; the RSCALE pair below is the
	/// narrower range that checkScale eases back into.
	/// </summary>
	public const float MIN_SCALE = 0.4f;

	public const float MAX_SCALE = 1.5f;

	public const float MIN_RSCALE = 0.5f;
	
	public const float MAX_RSCALE = 1.2f;

	private GameObject obj;

	private GameObject prefab;

	private Vector2 _destPoint = Vector3.zero;

	private float _lastScale = 0.5f;
	
	void Start () {
		_tkCamera = this.GetComponent<tk2dCamera>();
		_trans = this.transform;
		_targetPos = _trans.position;
		stageWH = _tkCamera.ScreenExtents;
		screenSize = _tkCamera.TargetResolution;
		// The lerp factor is fixed from the frame time seen in Start: at 60 fps it is about 8 ×
		// 0.0167 ≈ 0.13, so Update covers roughly 13% of the remaining distance per frame.
		_deltaTime = 8 * Time.deltaTime;
	}

	/// <summary>
	/// 直接走到坐标.
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	public void goToStraight(float x,float y)
	{
		// Records the target without bounds clamping and turns off Update's lerp, so the transform
		// is not moved here.
		_enableScroll = false;
		_targetPos.x = x;
		_targetPos.y = y;
	}

	/// <summary>
	/// 缩小场景
	/// </summary>
	/// <param name="scale">Scale unit: 0.05.</param>
	public void scaleIn(float scale)
	{
		// Example: with _needScale at 0.5, scaleIn(0.2) requests 0.3, which scaleTo clamps up to
		// MIN_SCALE, 0.4.
		scaleTo(_needScale - scale);
	}
	
	/// <summary>
	/// 放大场景
	/// </summary>
	/// <param name="scale">Scale.</param>
	public void scaleOut(float scale)
	{
		scaleTo(_needScale + scale);
	}

	private bool _isOverScale;

	private bool isFirstScale = true;
	/// <summary>
	/// 弹缩至指定位置
	/// </summary>
	/// <param name="scale">Scale.</param>
	/// <param name="anchorPoint">Anchor point.</param>
	public void scaleTo(float scale,Vector2? anchorPoint = default(Vector2?))
	{
		_enableScroll = false;

		//如果会影响stage的位置，先记住当前位置，然后还需要及时把相机位置移动到之前的记忆位置上
		if(anchorPoint.HasValue && anchorPoint.Value != _lastOffset)
		{
			isFirstScale = true;
		}

		if(isFirstScale && anchorPoint.HasValue)
		{
			// Moves the camera to the world point under the anchor and sets the override's pixel
			// offset to the same screen point, so zooming pivots there; clearing isFirstScale
			// keeps repeat calls with the same anchor from re-anchoring.
			_trans.position = camera.ScreenToWorldPoint(new Vector3(anchorPoint.Value.x,anchorPoint.Value.y,0f));
    		_tkCamera.resolutionOverride[0].offsetPixels.x = anchorPoint.Value.x;
    		_tkCamera.resolutionOverride[0].offsetPixels.y = anchorPoint.Value.y;
    		_targetPos = _trans.position;
    		_lastOffset = anchorPoint.Value;
    		isFirstScale = false;
		}

		scale = Mathf.Clamp(scale,MIN_SCALE,MAX_SCALE);
		// An unchanged scale returns here, after any re-anchoring above but before bounds are
		// rechecked.
		if(_needScale == scale) return;

		_needScale = scale;

		_tkCamera.resolutionOverride[0].scale = _needScale;
		if(!anchorPoint.HasValue){
			_tkCamera.resolutionOverride[0].fitMode = tk2dCameraResolutionOverride.FitMode.Center;
		}

		checkOutOfBound(targetPos.x,targetPos.y,true);
	}

	public void checkScale()
	{
		// Example: an override scale of 1.4 clamps _needScale to 1.2, which is not MIN_RSCALE, so
		// scaleSmallerTween steps down by 0.01 per call, about 20 calls; an override of 0.45
		// clamps to 0.5 and steps up instead.
		if(_tkCamera.resolutionOverride[0].scale > MAX_RSCALE || _tkCamera.resolutionOverride[0].scale < MIN_RSCALE)
		{
	        _needScale = Mathf.Clamp(_needScale,MIN_RSCALE,MAX_RSCALE);

			if(_needScale == MIN_RSCALE)
			{
    			CallLaterRepeat("scaleLargerTween",0f,Time.deltaTime);
			}
			else{
    			CallLaterRepeat("scaleSmallerTween",0f,Time.deltaTime);
			}

			_isOverScale = true;
		}else{
			_isOverScale = false;
		}
	}

	private void scaleSmallerTween()
	{
		if(_tkCamera.resolutionOverride[0].scale > _needScale)
		{
			_tkCamera.resolutionOverride[0].scale -= 0.01f;
		}
		else{
			print ("over");
			_isOverScale = false;
			CallLaterRepeat("scaleSmallerTween",0f,0f,false,false);
		}

		checkOutOfBound(targetPos.x,targetPos.y,true);
	}

	private void scaleLargerTween()
	{
		if(_tkCamera.resolutionOverride[0].scale < _needScale)
		{
			_tkCamera.resolutionOverride[0].scale += 0.01f;
		}else{
			print ("over");
			_isOverScale = false;
			CallLaterRepeat("scaleLargerTween",0f,0f,false,false);
		}

		checkOutOfBound(targetPos.x,targetPos.y,true);
	}

	/// <summary>
	/// 跳至指定目标点
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	public void scrollTo(float x,float y)
	{
		_enableScroll = true;
		_isOverScale = false;
		checkOutOfBound(x,y);
		// Lets the next anchored scaleTo re-anchor the camera.
		isFirstScale = true;

		print(x + "/" + y);
	}

	/// <summary>
	/// 根据输入，及时修正不合法位置.
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	private void checkOutOfBound(float x,float y,bool resetPos = false)
	{
		_offset = _tkCamera.ScreenOffset;

		stageWH = _tkCamera.ScreenExtents;
		
		// Allowed x runs from -offset/scale to mapSize minus the visible width minus offset/scale;
		// with an offset of 100 and a scale of 0.5, the lower bound is -200.
		_targetPos.x = Mathf.Clamp(x,-_offset.x/_tkCamera.resolutionOverride[0].scale,mapSize.x - stageWH.width - _offset.x/_tkCamera.resolutionOverride[0].scale);		
		_targetPos.y = Mathf.Clamp(y,-_offset.y/_tkCamera.resolutionOverride[0].scale,mapSize.y - stageWH.height - _offset.y/_tkCamera.resolutionOverride[0].scale);

		if(resetPos)
		{
			_trans.position = targetPos;
		}
	}

	private float _deltaTime;

	void Update () {
		if(!_enableScroll) return;
		_trans.position = Vector3.Lerp(_trans.position,_targetPos,_deltaTime);
	}
}
