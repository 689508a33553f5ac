/*
 * Keeps inactive GameObjects in lists keyed by a caller-chosen name so they can be reused rather
 * than re-created. AddToPool parks an object under the pool's own far-off GameObject, disabled and
 * with its particles cleared; GetGameObj hands back the oldest object for a name and drops it from
 * the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjPool : MonoBehaviour {
	
	Dictionary<string, List<GameObject> > pool = new Dictionary<string, List<GameObject>> ();
	
	static public GameObjPool instance {
		get {
			if (_instance == null) {
				// Created lazily at (10000, 10000, 1000) so parked objects sit far from the scene.
				_instance = new GameObject ("GoPool").AddComponent<GameObjPool> ();
                _instance.gameObject.setPosition(10000f, 10000f, 1000f);
			}
			return _instance;
		}
	}
	static private GameObjPool _instance;
	
	/// <summary>
	/// Returns null when the name is unknown or its list is empty; ifActive false leaves the object
	/// disabled.
	/// </summary>
	public GameObject GetGameObj(string name,bool ifActive = true) {
		if (pool.ContainsKey(name)) {
			List<GameObject> list = pool[name];
			if (list.Count > 0) {
				GameObject go = list[0];
                if (ifActive)
                {
                    go.SetActive(true);
                }
				list.RemoveAt(0);
				return go;
			}
		}

		return null;
	}
	
	public int GetGameObjNum(string name)
	{
		if (pool.ContainsKey(name))
		{
			List<GameObject> list = pool[name];
			return list.Count;
		} 
		return 0;
	}
	
	/// <summary>
	/// There is no check for an object already in the list, so adding it twice lets it be handed
	/// out twice.
	/// </summary>
	public bool AddToPool (GameObject go, string name)
	{
		List<GameObject> list;
		if (pool.ContainsKey (name)) {
			list = pool [name];
		} else {
			pool [name] = list = new List<GameObject> ();
		}
		
		list.Add (go);
		go.transform.parent = gameObject.transform;
		
		go.transform.localPosition = Vector3.zero;
		
		foreach(ParticleSystem ps in go.GetComponentsInChildren<ParticleSystem>())
		{
			ps.Clear();
		}
		
		go.SetActive(false);
		return true ;
	}

}
