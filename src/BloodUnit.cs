/*
 * Wraps the alpha of the UISprite that Awake fetches from the same object.
 */
using UnityEngine;

public class BloodUnit : MonoBehaviour
{
    public UISprite sprite;

    public float alpha
    {
        get { return sprite.alpha; }
        set { sprite.alpha = value; }
    }

    void Awake()
    {
        sprite = GetComponent<UISprite>();
    }
}
