/*
 * On Start, fills this object with 6 by 10 copies of Obj, 60 in all. Each copy is placed by
 * BoardPosHelper.cellXYToPos from its cell and loops the "blue_baozha_loop" clip, so Obj must
 * carry a tk2dSpriteAnimator.
 */
using UnityEngine;

public class ContainerCtrl : MonoBehaviour
{
    public GameObject Obj;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                var obj = Instantiate(Obj) as GameObject;
                obj.transform.parent = transform;
                obj.transform.localPosition = BoardPosHelper.cellXYToPos(new Vector2(i,j),-50);

                var tk2dSpriteAnimator = obj.GetComponent<tk2dSpriteAnimator>();
                tk2dSpriteAnimator.Play("blue_baozha_loop");

            }
        }
    }
}
