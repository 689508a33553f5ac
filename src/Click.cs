/*
 * Each left mouse release casts a ray from the main camera through the cursor. If the first
 * collider hit belongs to an object with AnimCtrl, that piece plays its Click animation with the
 * BLUE face.
 */
using UnityEngine;

public class Click: MonoBehaviour {

    private GameObject clickObj;
	// Use this for initialization
	void Start () {
	
	}

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                clickObj = hit.collider.gameObject;

                AnimCtrl animCtrl = clickObj.GetComponent<AnimCtrl>();
                if (animCtrl != null)
                {
                    animCtrl.PlayAnim(AnimType.Click, ChessType.BLUE);
                }
            }
        }
    }

   
}
