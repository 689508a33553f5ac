/*
 * Scrolls a camera vertically over the level map by finger drag, with a fling that eases on after
 * release, and opens a level when its button is tapped. A touch start stops any fling and records
 * the finger; each drag update moves the camera by the finger's change and clamps y to 0..clampY;
 * a touch up after movement sets a target beyond the current y, and LateUpdate lerps toward it. A
 * tap also stops the fling before raycasting for a level button.
 */
using UnityEngine;

public class MapDragCtrl : MonoBehaviour
{
    private Camera _currentCamera;

    private tk2dCamera _camera;

    private Ray _ray;
    private RaycastHit _hit;

    int layerMask;
    protected bool holdSending;
    protected bool startDragging;
    protected float flagTime;

    private bool _enableScroll;
    private bool _startScroll;

    private Vector3 _targetPos;

    float x;
    float y;
    Vector3 tempVector3;

    public float k = 60f;
    private enum Direction { Up, Down };

    Vector3 recordPos;
    Vector2 previousTouchPosition = Vector2.zero;

    // Use this for initialization
    void Awake()
    {
        _instance = this;
        _currentCamera = this.camera;
        _camera = this.GetComponent<tk2dCamera>();
        EasyTouch.On_SimpleTap += ClickLevel;
        Messenger.AddListener<float>("ClampY", SetClampY);
    }

    void OnDestroy()
    {
        EasyTouch.On_SimpleTap -= ClickLevel;
    }

    bool isMoved = false;

    /// <summary>
    /// Start scrolling immediately when finger up
    /// </summary>
    public bool EnableScroll
    {
        set { _enableScroll = value; }
        get { return _enableScroll; }
    }
    
    static MapDragCtrl _instance = null;

    public static MapDragCtrl Instance
    {
        get { return _instance; }
    }

    public void HandleOn_TouchUp(Gesture gesture)
    {
        if (gesture.touchCount > 1)
            return;
        if (!isMoved)
            return;
        isMoved = false;
        // The fling target uses the last drag step times 80: a 5-pixel upward step gives dir.y of
        // -400, a target 400 units lower.
        Vector2 dir = (previousTouchPosition - gesture.position) * 80f;
        _targetPos = new Vector3(0f, transform.position.y + dir.y, 0f);
        _enableScroll = true;
    }

    public void HandleOn_TouchStart(Gesture gesture)
    {
        if (gesture.touchCount > 1)
            return;
        _enableScroll = false;
        previousTouchPosition = gesture.position;
    }

    /// <summary>
    /// 这样做是为了避免和开关关卡面板的点击冲突
    /// </summary>
    /// <param name="gesture"></param>
    public void HandleOn_TouchDown(Gesture gesture)
    {
        if (gesture.touchCount > 1)
            return;
        // Screen pixels are scaled to Config.windowHeight units and negated so the map follows the
        // finger: dragging up lowers y.
        Vector2 dir = -((gesture.position - previousTouchPosition) * Config.windowHeight) / Screen.height;
        previousTouchPosition = gesture.position;
        y = Mathf.Clamp(transform.position.y + dir.y, 0, clampY);
        transform.position = new Vector3(0f, y, 0f);
        isMoved = true;
    }

    private float clampY = (Config.windowHeight * (Config.mapNum - 2) + 1758f);

    public void SetClampY(float y)
    {
        // The received value is reduced by 1024 before it becomes the upper bound for y.
        clampY = y - 1024f;
    }

    void LateUpdate()
    {
        if (!_enableScroll)
        {
            return;
        }
        // The lerp ends once within one unit of the clamped target, since it never reaches it
        // exactly.
        tempVector3 = Vector3.Lerp(transform.position, _targetPos, Time.deltaTime);
        y = Mathf.Clamp(tempVector3.y, 0, clampY);
        transform.position = new Vector3(0f, y, 0f);
        if (Mathf.Abs(Mathf.Clamp(_targetPos.y, 0, clampY) - y) < 1f)
        {
            _enableScroll = false;
        }
    }
     
    void ClickLevel(Gesture gesture)
    {
        _enableScroll = false;
        _ray = _currentCamera.ScreenPointToRay(Input.mousePosition);
        // Only colliders on the Level layer are hit, and the ray comes from Input.mousePosition
        // rather than from the gesture.
        if (Physics.Raycast(_ray, out _hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Level")))
        {
            print("Here!");
            LevelBtnCtrl btnCtrl = _hit.collider.gameObject.GetComponent<LevelBtnCtrl>();
            // Inactive buttons do nothing; active ones play the click sound, and only levels that
            // the player's total stars allow open the ready view and hide the level list.
            if (btnCtrl.isActived)
            {
                SoundManager.Instance.PlayEffect(SoundType.Click);
                if (SingletonO<LevelModel>.instance.IsEnableLevel(btnCtrl.level,SingletonO<UserModel>.instance.GetTotalStar()))
                {
                    ViewHelp.GetView<ReadyGameView>().ShowReadyGame(btnCtrl.level);
                    ViewHelp.GetView<LevelModeView>().Hide();
                }
            }
        }
    }
}
