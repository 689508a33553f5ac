using UnityEngine;


public class PosHelper
{
    /// <summary>
    /// 父级容器（GUI,TK2D公用）
    /// </summary>
    public static Transform commomContainer;

    /// <summary>
    /// 游戏场景（boss,chess）
    /// </summary>
    public static Transform gameSceneContainer;


    /// <summary>
    /// tk2d 转 NGUI
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public static Vector3 TK2D_TO_NGUI(Vector3 pos)
    {
        // The conversion goes through viewport space, so the point stays at the same screen spot.
        // The viewport z, which is the distance from the source camera, is reused as the distance
        // from the target camera.
        var viewportPos = Camera.main.WorldToViewportPoint(pos);
        return UICamera.mainCamera.ViewportToWorldPoint(viewportPos);
    }

    /// <summary>
    /// NGUI 转 tk2d
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public static Vector3 NGUI_TO_TK2D(Vector3 pos)
    {
        var viewportPos = UICamera.mainCamera.WorldToViewportPoint(pos);
        return Camera.main.ViewportToWorldPoint(viewportPos);
    }

    /// <summary>
    /// NGUI 转back 摄像机
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public static Vector3 NGUI_TO_BACK_CAMERA(Vector3 pos)
    {
        // The background camera is found by tag on every call. If nothing has that tag, this call
        // fails.
        var backCamera = GameObject.FindGameObjectWithTag(GameTag.BACKGROUND_CAMERA).GetComponent<Camera>();
        var viewportPos = UICamera.mainCamera.WorldToViewportPoint(pos);
        return backCamera.ViewportToWorldPoint(viewportPos);
    }
}
