/*
 * Instantiates prefabs from Resources by path and caches each loaded prefab by name, so later
 * calls skip Resources.Load. Init creates the copy, names it, takes the parent's layer and resets
 * local position and rotation, setting scale to the given value or one. InitByLP and InitByWP then
 * place it in local or world coordinates. Clone copies an existing object instead of a prefab.
 */
using System.Collections.Generic;
using UnityEngine;

public class Instance {

	static Dictionary<string, GameObject> _dicPrefabs = new Dictionary<string, GameObject>() ;

	/// <summary>
	/// 初始化并通知UI模型的显示
	/// </summary>
	public static GameObject InitByLP(string prefabName, string name, Transform parent = null ,Vector3?localPos =null,Vector3?localScale = null) {
		// Init has already zeroed the local position, so a null localPos leaves the object at the
		// parent's origin.
		GameObject go = Init (prefabName, name, parent,localScale);
		if (localPos != null) {
			go.transform.localPosition = localPos.Value;
		}
		return go;
	}
	public static GameObject InitByWP(string prefabName, string name, Transform parent,Vector3 worldPos,Vector3? localScale = null) {
		GameObject go = Init (prefabName, name, parent,localScale);
		go.transform.position = worldPos;
		return go;
	}
	/// <summary>
	/// 初始化并通知UI模型的显示
	/// </summary>
	public static GameObject Init(string prefabName, string name, Transform parent = null,Vector3? localScale = null) {
		GameObject prefab;
		// The first result for a name is cached as it is, including null when nothing was found.
		if (_dicPrefabs.ContainsKey (prefabName)) {
			prefab = _dicPrefabs [prefabName];
		} else {
			prefab = Resources.Load (prefabName) as GameObject;
			_dicPrefabs.Add(prefabName,prefab); 
		}
		
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		if (go == null)
			Debug.LogError("Initial failed!");

		// Without a parent, the layer stays as the prefab's.
		if (parent != null)
			go.layer = parent.gameObject.layer;

		go.name = name;
		go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;

		go.transform.localRotation = Quaternion.identity;
		if(localScale == null)
            go.transform.localScale = Vector3.one;
        else
            go.transform.localScale = localScale.Value;
		return go;
	}
	
	/// <summary>
	/// Keeps the source's world position and copies its local scale; parent must not be null since
	/// its layer is read.
	/// </summary>
	public static GameObject Clone(GameObject obj, string name, Transform parent)
	{
		GameObject clone = UnityEngine.Object.Instantiate(obj) as GameObject;
		clone.name = name;
		clone.transform.parent = parent;
		clone.transform.position = obj.transform.position;
		clone.transform.localScale = obj.transform.localScale;
		clone.layer = parent.gameObject.layer;
		return clone;
	}
}
