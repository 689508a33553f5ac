/*
 * Extension helpers for Transform, GameObject and MonoBehaviour that set position or scale one
 * axis at a time, where null keeps the current value, plus child, tween and list utilities. Most
 * position calls go to the setPosition overload with an isLocal flag. That overload reads local or
 * world coordinates, overwrites the given axes and writes the vector back in the same space.
 */
using System.Collections.Generic;
using UnityEngine;

static public class GameObjectExtension
{
    /// <summary>
    /// Re-parenting keeps the world position, so the old local values are put back afterwards; the
    /// child then sits at the same offset from its new parent.
    /// </summary>
    static public void addChild(this GameObject parent, GameObject son)
    {
        Vector3 pos = son.transform.localPosition;
        son.transform.parent = parent.transform;
        son.transform.localPosition = pos;
    }

    /// <summary>
    /// The int arguments bind to the float? overload, so x and y become 0 and z keeps its value.
    /// </summary>
    static public void reInitPos(this GameObject go)
    {
        go.setPosition(0, 0);
    }

    static public void setPosition(this GameObject go, float? x = null, float? y = null, float? z = null)
    {
        var pos = go.transform.localPosition;

        if (x.HasValue)
        {
            pos.x = x.Value;
        }

        if (y.HasValue)
        {
            pos.y = y.Value;
        }

        if (z.HasValue)
        {
            pos.z = z.Value;
        }

        go.transform.localPosition = pos;
    }
	
	static public void setPosition(this MonoBehaviour mono, float? x = null, float? y = null, float? z = null)
	{
		setPosition(mono.gameObject, x, y, z);
	}

    /// <summary>
    /// Higher layers move toward negative z: layer 3 gives z = -0.03.
    /// </summary>
    static public void Zsort(this GameObject go, int layer)
    {
        go.setPosition(null, null, -0.01f * layer);
    }

    static public Transform[] GetChilds(this Transform tran)
    {
        Transform[] transforms = new Transform[tran.childCount];
        for (int i = 0; i < tran.childCount; i++)
        {
            transforms[i] = tran.GetChild(i);
        }
        return transforms;
    }
	/// <summary>
	/// The count is taken first and child 0 is always removed, since DestroyImmediate detaches each
	/// child at once and shifts the rest down.
	/// </summary>
	static public void DestroyAllChildren(this Transform trans)
	{
		int childCount = trans.childCount;
		
		for(int index = 0 ; index < childCount ; index++)
		{
			GameObject.DestroyImmediate(trans.GetChild(0).gameObject);
		}
	}

    /// <summary>
    /// GetComponentsInChildren without arguments skips inactive children, so their tweens are left
    /// alone. Each tween found is also disabled, unlike the UIWidget overload below, which only
    /// rewinds.
    /// </summary>
    static public void ResetAllTween(this GameObject obj)
	{
		foreach(UITweener tween in (obj.GetComponentsInChildren<UITweener>()))
		{
            tween.ResetToBeginning();
            tween.enabled = false;
		}
	}


    static public void ResetAllTween(this UIWidget obj)
    {
        foreach (UITweener tween in (obj.GetComponentsInChildren<UITweener>()))
        {
            tween.ResetToBeginning();
        }
    }

    static public void PlayForwardAllTween(this GameObject obj)
	{
		foreach(UITweener tween in (obj.GetComponentsInChildren<UITweener>()))
		{
			tween.PlayForward();
		}
	}

    /// <summary>
    /// listCopy is cleared first, so afterwards it holds exactly the elements of list, in order.
    /// </summary>
    static public void CopyTo(this List<Vector2> list,List<Vector2> listCopy)
    {
        listCopy.Clear();
        foreach (Vector2 value in list)
        {
            listCopy.Add(value);
        }
    }

	/// <summary>
	/// Pads to two digits: 7 gives "07", 12 stays "12".
	/// </summary>
	public static string singleToFull(this int i)
	{
		return (i < 10 ? "0" : string.Empty) + i.ToString();
	}
    /// <summary>
    /// Axes left null keep their current value in the chosen space.
    /// </summary>
    public static void setPosition(this GameObject go, bool isLocal = true, float? x = null, float? y = null, float? z = null)
    {
        Vector3 pos;

        if (isLocal)
            pos = go.transform.localPosition;
        else
            pos = go.transform.position;

        if (x.HasValue)
        {
            pos.x = x.Value;
        }

        if (y.HasValue)
        {
            pos.y = y.Value;
        }

        if (z.HasValue)
        {
            pos.z = z.Value;
        }

        if (isLocal)
            go.transform.localPosition = pos;
        else
            go.transform.position = pos;
    }

    public static void setWorldPosition(this GameObject go, GameObject other)
    {
        var pos = other.transform.position;
        setWorldPosition(go, pos.x, pos.y, pos.z);
    }
    public static void setWorldPosition(this GameObject go, float? x = null, float? y = null, float? z = null)
    {
        setPosition(go, false, x, y, z);
    }

    public static void setWorldPosition(this MonoBehaviour mono, float? x = null, float? y = null, float? z = null)
    {
        setPosition(mono.gameObject, false, x, y, z);
    }

    /// <summary>
    /// Copies other's local coordinates, which are relative to other's parent, not go's.
    /// </summary>
    public static void setLocalPosition(this GameObject go, GameObject other)
    {
        var pos = other.transform.localPosition;
        setLocalPosition(go, pos.x, pos.y, pos.z);
    }
    public static void setLocalPosition(this GameObject go, float? x = null, float? y = null, float? z = null)
    {
        setPosition(go, true, x, y, z);
    }

    public static void setLocalScale(this GameObject go, float? x = null, float? y = null, float? z = null)
    {
        setScale(go, x, y, z);
    }

	public static void setLocalScale(this MonoBehaviour mono, float? x = null, float? y = null, float? z = null)
	{
		setScale(mono.gameObject, x, y, z);
	}
	
	static public void setLocalPosition(this MonoBehaviour mono, float? x = null, float? y = null, float? z = null)
	{
		setPosition(mono.gameObject,true, x, y, z);
	}
	
    /// <summary>
    /// Always writes localScale; there is no world-scale variant.
    /// </summary>
    static private void setScale(GameObject gameObject, float? x, float? y, float? z)
    {
        var scale = gameObject.transform.localScale;
        if (x.HasValue)
        {
            scale.x = x.Value;
        }
        if (y.HasValue)
        {
            scale.y = y.Value;
        }
        if (z.HasValue)
        {
            scale.z = z.Value;
        }
        gameObject.transform.localScale = scale;
    }
}
