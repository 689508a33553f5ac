/*
 * Runs the tutorial guide overlay: ShowTip dims the background, raises the guide's chosen pieces
 * above a cover sprite, shows the guide text and animates a pointing finger, and HideTip undoes
 * each of these. While a tip is showing, the static isShow flag and the touchable list make
 * JudgeIfTouchable reject taps outside the allowed cells, and the board's clock is stopped. Awake
 * must run before any other call, since it finds the containers and builds both finger objects.
 * The first finger loops a drag between two cells for as long as the tip is shown; the second
 * plays a single fly-in and drag through ShowFingerAction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameGuideController : MonoBehaviour
{
	/// <summary>
	/// Static and shared by every caller; it starts true until InitGuideCover's HideTip clears it,
	/// and it is read by JudgeIfTouchable and by the finger loop to know when to stop.
	/// </summary>
	public static bool isShow = true;
    /// <summary>
    /// Set in Awake to the most recently awakened instance; null before any Awake.
    /// </summary>
    private static GameGuideController _instance;
    public static GameGuideController Instance
    {
        get
        {
            return _instance;
        }
    }
	
	private Transform fxContainer;
	private Transform guideContainer;
	private Transform uiContainer;

	/// <summary>
	/// Finger parented to the guide container, looped by ShowFingerPoint and hidden whenever that
	/// container is.
	/// </summary>
	private MotionBase pointFingerMb;
	/// <summary>
	/// Finger parented to the effects container, so it stays visible while the guide container is
	/// inactive; driven only by ShowFingerAction.
	/// </summary>
	private MotionBase pointFingerMb2;
	public tk2dSprite guideSp;
	public int xOffset = 2;
	public int yOffset = 3;
	List<Vector2> showBlockList;
	List<Vector2> touchableBlockList;
	/// <summary>
	/// Counts tips shown with clickToClose set; it is only ever incremented in this class.
	/// </summary>
	public int clickCloseNum = 0;
	
	void Awake()
	{
		_instance = this;
		this.guideContainer = GameObject.FindGameObjectWithTag(GameTag.GAME_GUIDE).transform;
		this.uiContainer = GameObject.FindGameObjectWithTag(GameTag.UI_CONTAINER).transform;
		this.fxContainer = GameObject.FindGameObjectWithTag(GameTag.FX_CONTAINER).transform;
		InitFinger();
	}
	
	private void InitFinger()
	{

		// Both fingers are tilted 30 degrees and scaled by the inverse camera ratio, and sorting
		// order 12001 draws them above the cover at 11000.
		GameObject item = GameObject.Instantiate(ChessBoard.animModel) as GameObject;
		item.transform.Rotate(0,0,-30);
		item.transform.parent = guideContainer;
		item.transform.localScale = Vector3.one/GameConfig.cameraRatio;
		item.name = "pointFinger";
		pointFingerMb = item.AddComponent<MotionBase>();
		item.GetComponent<tk2dSprite>().SortingOrder = 12001;
		
		GameObject item2 = GameObject.Instantiate(ChessBoard.animModel) as GameObject;
		item2.transform.Rotate(0,0,-30);
		item2.transform.parent = fxContainer;
		item2.transform.localScale = Vector3.one/GameConfig.cameraRatio;
		item2.name = "pointFinger2";
		pointFingerMb2 = item2.AddComponent<MotionBase>();
		item2.GetComponent<tk2dSprite>().SortingOrder = 12001;
	}
	
	public void InitGuideCover()
	{
		// The cover sits at (768,1024) with sorting order 11000; ChangeShowChess lifts the listed
		// pieces above it. It starts hidden through HideTip.
		GameObject guideCover = GameObject.Instantiate(ChessBoard.spriteModel) as GameObject;
		
		guideCover.transform.parent = guideContainer;
		guideCover.name = "cover" ;
		this.guideSp = guideCover.GetComponent<tk2dSprite>();
		this.guideSp.SetSprite(SpriteCollectionHelper.Instance.uiAndBackgroundSpCollection, "ui_cover");
		this.guideSp.SortingOrder = 11000;
		this.guideSp.color = GameConfig.hideColor;
		this.guideSp.scale = Vector3.one;
		guideCover.transform.localPosition = new Vector3(768, 1024, 0);
		HideTip();
	}
	
	private void ShowContent(int player, string txt)
	{		GameHUDView.uInstance.ShowGuide(player, txt);
	}
	
	public void ShowTip(string txt, OneGameGuide currentGameGuide, bool ifNext = true)
	{
		if(currentGameGuide.clickToClose)
		{
			clickCloseNum++;
		}
		isShow = true;
		ChessBoard.Instance.stopTime = true;
		// Move hints wait 1 second while a guide is up; HideTip sets this back to 8.
		GameConfig.waitTimeForShowMoveTip =1f;
		guideContainer.gameObject.SetActive(true);
		BackgroundController.Instance.SetColorByGuide(true);
		ChessBoard.Instance.SetBottomItemColorByGuide(true);
		BottomBackgroundController.Instance.SetColorByGuide(true);
		// -Vector2.one in either finger position, or text slot 2, means this tip gets no looping
		// finger.
		if(currentGameGuide.fromFingerPos != -Vector2.one && currentGameGuide.toFingerPos != -Vector2.one && currentGameGuide.contentPosIndex != 2)
		{
			// Stops any finger loop left from the previous tip, so two loops never drive the same
			// finger.
			HideFinger();
			// The Rect only carries both cells into the coroutine: xMin and xMax hold the start
			// cell's x and y, yMin and yMax the end cell's, and ShowFingerPoint unpacks them the
			// same way.
			Rect rect = new Rect();
			rect.xMin = currentGameGuide.fromFingerPos.x;
			rect.xMax = currentGameGuide.fromFingerPos.y;
			
			rect.yMin = currentGameGuide.toFingerPos.x;
			rect.yMax = currentGameGuide.toFingerPos.y;
			
			// Started by name so that HideFinger can stop it with StopCoroutine(string).
			this.StartCoroutine("ShowFingerPoint", rect);
		}
		this.touchableBlockList = currentGameGuide.touchableBlockList;
		this.showBlockList = currentGameGuide.showBlockList;
		// Must run after showBlockList is assigned, since it lifts exactly the listed pieces.
		ChangeShowChess(true);
		if(txt != string.Empty)
		{
			ShowContent(currentGameGuide.contentPosIndex, txt);
		}
		// -1 means no finger on the background.
		if(currentGameGuide.fingerPointIndex != -1)
		{
			BackgroundController.Instance.ShowFinger(currentGameGuide.fingerPointIndex);
		}
	}
	
	/// <summary>
	/// Shifts each listed piece and its attachments by +8900 or -8900 relative to their current
	/// order, so calls must pair: raising twice without lowering leaves pieces 17800 higher. With a
	/// null list nothing changes.
	/// </summary>
	public void ChangeShowChess(bool isShow)
	{
		int num = 8900;
		if(showBlockList!=null)
		{
			for(int i=0;i<showBlockList.Count;i++)
			{
				if(isShow)
				{
					ChessBoard.Instance.GetChess(showBlockList[i]).ChangeSortingOrder(num);
					ChessBoard.Instance.GetChess(showBlockList[i]).ChangeAttachSortingOrder(num);
				}
				else
				{
					ChessBoard.Instance.GetChess(showBlockList[i]).ChangeSortingOrder(-num);
					ChessBoard.Instance.GetChess(showBlockList[i]).ChangeAttachSortingOrder(-num);				
				}
			}
		}
	}
	
	public void HideTip()
	{
		isShow = false;
		ChessBoard.Instance.stopTime = false;
		GameConfig.waitTimeForShowMoveTip = 8f;
		guideContainer.gameObject.SetActive(false);
		HideFinger();
		if(Config.mode == GameMode.LevelMode)
		{
			GameHUDView.uInstance.HideGuide();
		}
		this.touchableBlockList = null;
		// Lowering runs before showBlockList is cleared; swapping these two lines would leave the
		// pieces raised.
		ChangeShowChess(false);
		this.showBlockList = null;
		BackgroundController.Instance.SetColorByGuide(false);
		ChessBoard.Instance.SetBottomItemColorByGuide(false);
		BottomBackgroundController.Instance.SetColorByGuide(false);
	}
	
	/// <summary>
	/// With no tip showing, every cell is touchable; with a tip showing, only cells in
	/// touchableBlockList are, and a null list blocks every cell.
	/// </summary>
	public bool JudgeIfTouchable(Vector2 pos)
	{
		if(isShow && this.touchableBlockList != null && this.touchableBlockList.Contains(pos))
		{
			return true;
		}
		else if(!isShow)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	IEnumerator ShowFingerPoint(Rect rect)
	{
		
		pointFingerMb.gameObject.SetActive(true);
		
		Vector2 _fromPos = new Vector2(rect.xMin, rect.xMax);
		Vector2 _toPos = new Vector2(rect.yMin, rect.yMax);
		
		// Both cells are converted to board positions and raised 40 units, so the fingertip rests
		// above the cell.
		Vector3 realFromPos = BoardPosHelper.cellXYToPos(_fromPos,0) + new Vector3(0,40,0);
		Vector3 realToPos = BoardPosHelper.cellXYToPos(_toPos,0) + new Vector3(0,40,0);
		
		tk2dSpriteAnimator spAnim = this.pointFingerMb.gameObject.GetComponent<tk2dSpriteAnimator>();
		spAnim.Library = LoadingSpriteCollection.Instance.GetEffectAnimation();
		spAnim.Stop();
		// Every 0.9 seconds the finger jumps back to the start and slides to the end again; the
		// loop ends when isShow turns false or HideFinger stops the coroutine.
		while(isShow)
		{
			
			spAnim.Play("shouzhi_1");
			this.pointFingerMb.transform.localPosition = realFromPos;
			this.pointFingerMb.MoveLocal(realToPos, 0.9f, LeanTweenType.linear, AnimCurveHelper.Instance.animCurve2);
			yield return new WaitForSeconds(0.9f);
		}
	}
	
	public void ShowFingerAction(Vector2 fromPos, Vector2 toPos,int index = 2)
	{
		
		pointFingerMb2.gameObject.SetActive(true);
		// Starts from (768,1900) and flies to the start cell in 1 second; on arrival it plays
		// "shouzhi_" plus index, slides to the end cell in 0.9 seconds, then hides.
		pointFingerMb2.transform.localPosition = new Vector3(768,1900,0);
		
		Vector3 _fromPos = BoardPosHelper.cellXYToPos(fromPos,0) + new Vector3(0,40,0);
		Vector3 _toPos = BoardPosHelper.cellXYToPos(toPos,0) + new Vector3(0,40,0);
		
		pointFingerMb2.MoveLocal(_fromPos, 1, LeanTweenType.linear, null);
		tk2dSpriteAnimator spAnim = this.pointFingerMb2.gameObject.GetComponent<tk2dSpriteAnimator>();
		spAnim.Library = LoadingSpriteCollection.Instance.GetEffectAnimation();
		spAnim.Stop();
		pointFingerMb2.OnMoveCompleteFunc += delegate(){
			
			spAnim.Play("shouzhi_"+index);
			LeanTween.moveLocal(pointFingerMb2.gameObject, _toPos, 0.9f).setEase(AnimCurveHelper.Instance.animCurve2).setOnComplete(()=>{
				pointFingerMb2.gameObject.SetActive(false);
			});
		};
	}
	
	private void HideFinger()
	{
		this.StopCoroutine("ShowFingerPoint");

		pointFingerMb.ClearMoveFunc();
		pointFingerMb.gameObject.SetActive(false);
		// In editor mode the background's finger is left alone.
		if(Config.mode != GameMode.EditorMode)
		{
			BackgroundController.Instance.HideFinger();
		}
	}
}
