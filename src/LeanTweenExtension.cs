using System;
using UnityEngine;

/// <summary>
/// Makes an alpha or scale tween act on the tk2d sprite (setSprite) or tk2d text mesh (setTextMesh)
/// of the tween's object, on its color alpha or its own scale, instead of the renderer or transform.
/// Other tweens, or an object without such a component, are left as they are.
/// </summary>
public static class LeanTweenExtension
{
    public static LTDescr setSprite(this LTDescr descr)
    {
        tk2dBaseSprite sprite = descr.target != null ? descr.target.GetComponent<tk2dBaseSprite>() : null;
        if (sprite != null)
        {
            Retarget(descr, () => sprite.color, c => sprite.color = c, () => sprite.scale, s => sprite.scale = s);
        }
        return descr;
    }

    public static LTDescr setTextMesh(this LTDescr descr)
    {
        tk2dTextMesh mesh = descr.target != null ? descr.target.GetComponent<tk2dTextMesh>() : null;
        if (mesh != null)
        {
            Retarget(descr, () => mesh.color, c => mesh.color = c, () => mesh.scale, s => mesh.scale = s);
        }
        return descr;
    }

    private static void Retarget(LTDescr descr, Func<Color> getColor, Action<Color> setColor, Func<Vector3> getScale, Action<Vector3> setScale)
    {
        if (descr.type == TweenAction.ALPHA)
        {
            descr.onStartDescr = delegate(LTDescr d) {
                d.from = new Vector3(getColor().a, 0f, 0f);
            };
            descr.onUpdateDescr = delegate(LTDescr d) {
                Color c = getColor();
                c.a = d.current.x;
                setColor(c);
            };
        }
        else if (descr.type == TweenAction.SCALE)
        {
            descr.onStartDescr = delegate(LTDescr d) {
                d.from = getScale();
            };
            descr.onUpdateDescr = delegate(LTDescr d) {
                setScale(d.current);
            };
        }
    }
}
