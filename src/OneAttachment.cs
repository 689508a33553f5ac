/*
 * Draws one attachment on a board cell, such as ice, net, bubble, clay, barrier or a box, with
 * three stacked sprites: this object's own sprite as the middle layer, plus children named
 * "bottom" and "top". SetAttachItem must be called first, since it caches the sprites, renderers
 * and animators that the other methods use, then picks the sprite for the type and count. AddCount
 * raises the count, and RemoveAttachItem lowers it and returns the object to the pool once it
 * reaches zero. Sprite names follow "Attach_", the lower-case type, "_" and the count.
 */
using UnityEngine;

public class OneAttachment : MotionBase
{
	public AttachmentType type;
	public int count;
	
	private tk2dSpriteAnimator animMiddle;
	private tk2dSpriteAnimator animBottom;
	private tk2dSpriteAnimator animTop;
	
	private MeshRenderer spriteMiddleR;
	private MeshRenderer spriteBottomR;
	private MeshRenderer spriteTopR;
	
	private tk2dSprite spriteMiddle;
	private tk2dSprite spriteBottom;
	private tk2dSprite spriteTop;
	
	private int toPicSortingOrder;
	
	public void SetAttachItem(AttachmentType type, int count)
	{
		
		// The lookups run once per object, so a pooled object that is reused keeps its cached
		// parts.
		if(spriteMiddle == null)
		{
			spriteMiddle = GetComponent<tk2dSprite>();
			spriteMiddleR = spriteMiddle.GetComponent<MeshRenderer>();
			animMiddle = spriteMiddle.GetComponent<tk2dSpriteAnimator>();
		}
		if(spriteBottom == null)
		{
			spriteBottom = transform.FindChild("bottom").GetComponent<tk2dSprite>();
			spriteBottomR = spriteBottom.GetComponent<MeshRenderer>();
			animBottom = spriteBottom.GetComponent<tk2dSpriteAnimator>();
		}
		if(spriteTop == null)
		{
			spriteTop = transform.FindChild("top").GetComponent<tk2dSprite>();
			spriteTopR = spriteTop.GetComponent<MeshRenderer>();
			animTop = spriteTop.GetComponent<tk2dSpriteAnimator>();
		}
		this.type = type;
		this.count = count;
		SetAttachBg("Attach_" + type.ToString().ToLower() + "_" + count);
		// Boxes appear at full size; other types grow from zero over GameConfig.genTime.
		if(!(type == AttachmentType.CHESS_BOX||type == AttachmentType.RANDOM_BOX))
			PlayAddAttachAnim();
	}
	
	public bool AddCount()
	{
		// Only a count of 1 can grow, to 2; counts of 0, 2 or more return false unchanged.
		if (count < 2 && count>0)
		{
			count++;
			this.SetAttachBg("Attach_" + type.ToString().ToLower() + "_" + count);
            return true;
		}
        return false;
	}
	
	public bool RemoveAttachItem()
	{
		// Returns true when this removal clears the attachment; for example, count 2 drops to 1,
		// shows the count-1 sprite and returns false.
		count--;
		if (count <= 0)
		{
			PlayRemoveAnim();
            return true;
		}
		PlayReduceAnim();
        return false;
	}
	
	private void PlayRemoveAnim()
	{
		if(type == AttachmentType.ICE)
		{
			SoundManager.Instance.PlayEffect(SoundType.IceBreakTwo);
		}
		if(type == AttachmentType.NET||type == AttachmentType.BUBBLE)
		{
			animMiddle.Play(type.ToString().ToLower() + "_disappear");
			// Clearing the handler after pooling keeps a reused object from being pooled again
			// when its next animation ends.
			animMiddle.AnimationCompleted += (animator, clip) => {
            	GameObjPool.instance.AddToPool(this.gameObject, "Attach");
				animMiddle.AnimationCompleted = null;
			};
		}
		else
		{
			GameObjPool.instance.AddToPool(this.gameObject, "Attach");
		}
	}
	
	private void PlayReduceAnim()
	{
		SetAttachBg("Attach_" + type.ToString().ToLower() + "_" + count);
		if(type == AttachmentType.ICE)
		{
			SoundManager.Instance.PlayEffect(SoundType.IceBreak);
		}
	}
	
	private void SetAttachBg(string name)
	{
		spriteMiddleR.enabled = true;
		spriteBottomR.enabled = true;
		spriteTopR.enabled = true;
		// Boxes show only the top layer; a barrier shows the middle layer plus a fixed top sprite;
		// clay uses the bottom layer; other types use the middle one.
		if(type == AttachmentType.RANDOM_BOX || type == AttachmentType.CHESS_BOX)
		{
			spriteTop.SetSprite(name);
			spriteMiddleR.enabled = false;
			spriteBottomR.enabled = false;
		}
		else
		{
			if(type == AttachmentType.BARRIER)
			{
				spriteTop.SetSprite("Attach_barrier_2");
			}
			else
			{
				spriteTopR.enabled = false;
			}
			if(type == AttachmentType.CLAY)
			{
				
				spriteBottom.SetSprite(name);
				spriteMiddleR.enabled = false;
			}
			else
			{
				spriteMiddle.SetSprite(name);
				spriteBottomR.enabled = false;
			}
		}
		
	}
	private void PlayAddAttachAnim()
	{
		this.transform.localScale = Vector3.zero;
		this.Scale(Vector3.one, GameConfig.genTime, LeanTweenType.linear, null);
	}
	
	public void SetSortingOrder(Vector2 position)
	{
		toPicSortingOrder = ChessBoard.GetSortingOrder(position.x, position.y, 3000);
		spriteBottom.SortingOrder = ChessBoard.GetSortingOrder(position.x, position.y, 1);
		// Top is drawn 21 above the base and middle 5 above it, or 1 below for a barrier, while
		// bottom uses its own base of 1.
		spriteTop.SortingOrder = toPicSortingOrder + 21;
		if(this.type != AttachmentType.BARRIER)
		{
			spriteMiddle.SortingOrder = toPicSortingOrder + 5;
			
		}
		else
		{
			
			spriteMiddle.SortingOrder = toPicSortingOrder - 1;
		}
	}
	
	/// <summary>
	/// Adds the same offset to all three layers, which keeps their relative order; a raise must be
	/// matched by an equal lowering.
	/// </summary>
	public void ChangeSortingOrder(int value)
	{
		
		spriteBottom.SortingOrder += value;
		spriteMiddle.SortingOrder += value;
		spriteTop.SortingOrder += value;
	}
}
