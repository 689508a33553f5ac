/*
 * Each frame, clamps local Y to the range -8198 to 0 and sets X and Z to zero.
 */
using UnityEngine;


public class LevelPanelClamp : MonoBehaviour {


	void Start () {
	
	}
	void Update () {
		float tempY =Mathf.Clamp(transform.localPosition.y,-8198,0);
		transform.localPosition = new Vector3(0,tempY,0);
	}
}
