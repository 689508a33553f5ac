/*
 * Scrolls this object, which holds the camera, up and down in response to single-finger EasyTouch
 * drags. fingerMove turns each drag into a target position, and LateUpdate eases toward that
 * target every frame, clamping the height, until it is within one unit.
 */
using UnityEngine;

public class EditorMapDragCtrl : MonoBehaviour {
	private Camera _currentCamera;
	private tk2dCamera _camera;
	private CameraControl _cameraCtrl;
	
	private Ray _ray;
	private RaycastHit _hit;
	private int layerMask;
	
	protected bool holdSending;
	protected bool holdScrolling;
	protected float flagTime;
	
	private bool _enableScroll = false;
	private Vector3 _targetPos;
	
	float x;
	float y;
	
	public UIAtlas atlas;
	private Vector3 tempVector3, recordPos;

	private static MapDragCtrl _instance;
	public static MapDragCtrl Instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		_currentCamera = Camera.mainCamera;
		_camera = GetComponent<tk2dCamera>();

		// These static event handlers are removed again in OnDestroy, so a destroyed instance is
		// not left attached to EasyTouch.
		EasyTouch.On_Drag += fingerMove;
		EasyTouch.On_DragEnd += fingerMoveEnd;
	}

	void OnDestroy()
	{
		EasyTouch.On_Drag -= fingerMove;
		EasyTouch.On_DragEnd -= fingerMoveEnd;
	}

	private void fingerMoveEnd(Gesture gesture)
	{
		holdScrolling = false;
	}

	private void fingerMove(Gesture gesture)
	{
		float tempX = 0;
		float tempY = 0;
		
		if(gesture.touchCount == 1 && !holdSending)
		{
			holdScrolling = true;
			// Only the vertical drag delta is used, and it is negated and scaled by 100. For
			// example, deltaPosition.y = 2 gives a target 200 units below the current y, with x
			// fixed at 0.
			tempY = -gesture.deltaPosition.y * 100;
			_targetPos = new Vector3(0, tempY + transform.position.y, -1);
			_enableScroll = true;
		}
	}

	public void drag(float x, float y)
	{
	}

	private void LateUpdate()
	{
		if(_enableScroll != true){
			return;
		}
		// A lerp factor of 1.5 * deltaTime covers a fixed share of the remaining distance each
		// frame. At 60 fps that is about 2.5 percent, so movement slows as it nears the target.
		tempVector3 = Vector3.Lerp(transform.position, _targetPos, 1.5f * Time.deltaTime);
		// Keeps y between 0 and windowHeight * (LevelNum - 1). For example, a window height of 960
		// with 3 levels caps y at 1920.
		y = Mathf.Clamp(tempVector3.y, 0, Config.windowHeight * (Config.LevelNum - 1));
		transform.position = new Vector3(0, y, -10);
		
		// Scrolling stops once the clamped position is less than one unit from the target.
		if (Mathf.Abs(_targetPos.y - y) < 1)
		{
			_enableScroll = false;
		}
	}

	
	private void ClickLevel(Gesture gesture)
	{
		_ray = _currentCamera.ScreenPointToRay(Input.mousePosition);
		// The raycast only hits colliders on the "Level" layer, so clicks elsewhere do nothing.
		if (Physics.Raycast(_ray, out _hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Level")))
		{
			LevelBtnCtrl levelBtnCtrl = _hit.collider.gameObject.GetComponent<LevelBtnCtrl>();

		    if (levelBtnCtrl.isActived)
		    {
		        ViewHelp.GetView<ReadyGameView>().ShowReadyGame(levelBtnCtrl.level);
		       
		        ViewHelp.GetView<LevelModeView>().Hide();
		    }
		}
	
	}
}
