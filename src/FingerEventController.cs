/*
 * Turns EasyTouch gestures into board input, with one instance stored in Awake for global access.
 * A single-finger press records the cell under the pointer in fromPos when the board is unlocked.
 * While the finger stays down, reaching an adjacent cell swaps the pieces and returning to fromPos
 * swaps them back, with lastToPos remembering the last cell swapped to. Release resets both to
 * -Vector2.one, which means no cell. Taps go in turn to the colour panel, the position editor and
 * the guide before a CLICK_CHESS event is dispatched, and every hit test raycasts against
 * layerMask, which SetLayer switches.
 */
using UnityEngine;
public class FingerEventController : FLEventDispatcherMono {

        private static  FingerEventController _instance;
        private Camera _currentCamera;
        private Ray _ray;
        private RaycastHit _hit;
        public int layerMask;
        /// <summary>
        /// -Vector2.one marks no press in progress; the drag handler ignores input until a press
        /// sets it.
        /// </summary>
        public Vector2 fromPos = -Vector2.one;
        public Vector2 twoFingerPos = -Vector2.one;
        private int tmp;
        //开始拖动点击时一小步
        private int moveDis = 5;
        private Vector2 lastToPos = -Vector2.one;
    
        public static FingerEventController Instance
        {
            get { return _instance; }
        }
    
        void Awake()
        {
            _instance = this;
            _currentCamera = Camera.main;
            // The chess container layer is the default hit layer; the tap handlers behave
            // differently when another single layer is set.
            SetLayer(GameLayer.ChessContainerLayer);
        }
    
        /// <summary>
        /// Touch callbacks are added here and removed in OnDisable, so re-enabling the object adds
        /// them again.
        /// </summary>
        void OnEnable()
        {
            EasyTouch.On_TouchStart += OnTouchStart;
            EasyTouch.On_TouchDown +=OnTouchStationary;
            EasyTouch.On_TouchUp += OnTouchUp;
            EasyTouch.On_SimpleTap += OnClick;
        }
    
        void OnDisable()
        {
            EasyTouch.On_TouchStart -= OnTouchStart;
            EasyTouch.On_TouchDown -= OnTouchStationary;
            EasyTouch.On_TouchUp -= OnTouchUp;
            EasyTouch.On_SimpleTap -= OnClick;
        }
    
        public void SetLayer(string layerName)
        {
            // The mask holds exactly one layer bit, which the equality tests in
            // JudgeChangeColorPanel and JudgePosEditor rely on.
            layerMask = 1 << LayerHelper.layer(layerName);
        }

        private void OnTouchStart(Gesture gesture)
        {
            if (gesture.touchCount == 1)
            {
                // isFingerRelease is cleared on every single-finger press, even when the board is
                // locked, and set again on release.
                ChessBoard.Instance.isFingerRelease = false;
                if (CheckHit()&&!ChessBoard.Instance.IsLocked)
                {
                    fromPos = ChangeToChessBoardPos();
                    FxController.Instance.RefreshSelectedBg(fromPos,-Vector3.one);
                }
            }
        }

        private void OnTouchStationary(Gesture gesture)
        {
            if (gesture.touchCount == 1 && CheckHit()&&fromPos!=-Vector2.one)
            {
                var toPos = ChangeToChessBoardPos();
                if (ChessBoardHelper.GetTwoPointDistance(toPos, fromPos) <= 1)
                    //为方式后一个炸弹会覆盖前一个特效问题
                {
                    // Acts only when the swapped state would change: the first move to a
                    // neighbour, leaving fromPos for a neighbour after being back on it, or
                    // returning to fromPos from a swapped neighbour. From (3,3), moving to (3,4)
                    // swaps and sets lastToPos to (3,4); moving back calls
                    // SwapChessBack((3,4),(3,3)). Sliding straight from one neighbour to another
                    // matches none of these and does nothing.
                    if ((lastToPos == fromPos &&toPos != fromPos)||
                        (lastToPos!=fromPos&&lastToPos!=-Vector2.one&&toPos==fromPos)||
                        (lastToPos==-Vector2.one&&toPos!=fromPos))
                        //可点击的光圈的位置发生变化才调用
                    {
                        bool isSucc = false;
                        FxController.Instance.RefreshSelectedBg(fromPos, lastToPos);
                        if(fromPos!=toPos)
                        {
                            isSucc = ChessBoard.Instance.SwapChess(fromPos, toPos, false);
                        }
                        else
                        {
                            isSucc = ChessBoard.Instance.SwapChessBack(lastToPos, toPos);
                        }
                        // lastToPos only advances when the swap or swap-back succeeds, so a
                        // refused move can be tried again.
                        if(isSucc)
                        {
                            lastToPos = toPos;
                        }
                    }
                }
                   
            }
            
        }

    private void OnTouchUp(Gesture gesture)
    {
        if (gesture.touchCount == 1)
            {
                FxController.Instance.StopArrowAnim();
                ChessBoard.Instance.isFingerRelease = true;
                if (CheckHit() && fromPos != -Vector2.one)
                {
                    // The from highlight stays if no swap is outstanding; after a swap both
                    // highlights are cleared.
                    if(lastToPos.Equals(fromPos)||lastToPos==-Vector2.one)
                        FxController.Instance.RefreshSelectedBg(fromPos, -Vector3.one);
                    else
                        FxController.Instance.RefreshSelectedBg(-Vector3.one,-Vector3.one);
                }
                // Reset after any single-finger release, hit or not, so the next press starts
                // fresh.
                lastToPos = -Vector2.one;
                fromPos = -Vector2.one;
            }
        }
    
        void OnClick(Gesture gesture)
        {
            if (gesture.touchCount == 1)
            {
                // Order matters: the colour panel and the position editor take the tap whenever
                // their layer is active, and the guide takes it while close taps remain.
                if (JudgeChangeColorPanel())
                    return;

                if (JudgePosEditor())
                    return;

                
                // clickCloseNum counts the taps still needed to close guide tips. Taps during a
                // playing guide are ignored without counting, and the last tap lets the board
                // decide whether to show the next guide step.
                if (GameGuideController.Instance != null && GameGuideController.Instance.clickCloseNum > 0)
                {
                    if (GameHUDView.uInstance.IsPlayingGuide())
                        return;
                    
                    GameGuideController.Instance.clickCloseNum--;

                    GameGuideController.Instance.HideTip();
                    if(GameGuideController.Instance.clickCloseNum == 0 )
                        ChessBoard.Instance.JudgeIfShowGameGuide();
                    
                    return;
                }

                
                if (CheckHit())
                {
                    var pos = ChangeToChessBoardPos();
                    DispatchEvent(new FingerEventType(FingerEventType.CLICK_CHESS, pos), string.Empty);
                }
            }
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.K))
            {
                // K and L shift the board by 40 and -40 through MoveBoard.
                ChessBoard.Instance.MoveBoard(40);
            }

            if (Input.GetKeyDown(KeyCode.L))
            {
                ChessBoard.Instance.MoveBoard(-40);
            }
        }

        private bool JudgeChangeColorPanel()
        {
            // Active only while the mask is exactly the colour panel layer. The hit object's name
            // is passed as the choice, and the tap is taken even on a miss.
            if (layerMask == 1 << LayerHelper.layer(GameLayer.ChangeColorPanelLayer))
            {
                if (CheckHit())
                {
                    ChangeColorPanelCtrl.Instance.SetChoose(_hit.collider.gameObject.name);
                    ChangeColorPanelCtrl.Instance.Hide();
                }
                return true;
            }
            return false;
        }


        private bool JudgePosEditor()
        {
            if (Config.mode == GameMode.EditorMode && layerMask == 1 << LayerHelper.layer(GameLayer.PositionEditorLayer))
            {
                if (CheckHit())
                {
                    Vector2 pos = ChangeToChessBoardPos();
                    ChessBoardPosEditor.Instance.ClickPosEditorCover(pos);
                }
                return true;
            }
            return false;
        }
        #region 聚合方法
        private bool CheckHit()
        {
            // The ray comes from Input.mousePosition rather than the gesture, and a hit also needs
            // the guide to allow touching that cell. The result is kept in _hit, which
            // ChangeToChessBoardPos reads, so that call must follow a successful CheckHit.
            _ray = _currentCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(_ray, out _hit, Mathf.Infinity, layerMask)
                &&GameGuideController.Instance.JudgeIfTouchable(ChangeToChessBoardPos())
                )
            {
                return true;
            }
            return false;
        }
    #endregion
    
        private Vector2 ChangeToChessBoardPos()
        {
            // Uses the parent's Chess position when present; otherwise converts the parent's local
            // position to a cell with BoardPosHelper.
            Chess chess = _hit.collider.gameObject.transform.parent.GetComponent<Chess>();
            if (chess == null)
                return BoardPosHelper.posToCellXY(_hit.collider.gameObject.transform.parent.localPosition);
            return chess.position;
        }
    }
