using UnityEngine;

/// <summary>
/// Base for simple views: show, hide and destroy act on the GameObject.
/// </summary>
public class BaseUnit : MonoBehaviour
{
    /// <summary>
    /// 销毁
    /// </summary>
    public void Destroy()
    {
        // DestroyObject removes the whole GameObject, not just this component.
        DestroyObject(this.gameObject);
    }
    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        this.gameObject.SetActive(true);
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
