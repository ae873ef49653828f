/*
 * Pre-creates a number of inactive copies of a prefab, optionally parented under a target, and
 * treats any inactive object in its list as free. GetNextObject returns the first inactive object,
 * growing the list with a new copy when none is free. FreeObject deactivates an object to hand it
 * back. GetNextObject does not activate what it returns, so callers must do so, or the same object
 * is handed out again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ObjectPool
{
	List<GameObject> _objectList;
	GameObject objectToCreate;
	GameObject targetToAttach;

	public ObjectPool(GameObject prefab,int size,GameObject target = null)
	{
		if(prefab == null)
		{
			Debug.LogError("No gameobject to instantiate");
			return;
		}
		objectToCreate = prefab;
		targetToAttach = target;

		_objectList = new List<GameObject> (size);
		for (int i = 0; i < size; i ++) 
		{
			GameObject go = GameObject.Instantiate (prefab);
			if (targetToAttach != null)
			{
				go.transform.SetParent (targetToAttach.transform);
			}
			go.name = prefab.name + " " + i;
			go.SetActive (false);
			_objectList.Add (go);
		}
	}

	public void AddToPool(GameObject go)
	{
		// Objects already in the list are ignored, so adding one twice does not duplicate it.
		if(_objectList!=null &&  !_objectList.Contains(go))
			_objectList.Add (go);
	}

	~ObjectPool()
	{
		_objectList = null;
		objectToCreate = null;
		targetToAttach = null;
	}

	public GameObject GetNextObject()
	{
		//Find inactive
		GameObject obj = _objectList.Where(item => !item.activeSelf).FirstOrDefault();

		if (obj == null) 
		{
			obj = GameObject.Instantiate (objectToCreate);
			if (targetToAttach != null)
			{
				obj.transform.parent = targetToAttach.transform;
			}
			_objectList.Add (obj);
			// Naming uses the count after Add, so a pool built with 3 objects (named 0 to 2) names
			// its first extra object "3".
			obj.name = objectToCreate.name + " " + (_objectList.Count-1);
			Debug.LogWarning ("Allocating extra object to pool : " + obj.name);
		}

		return obj;
	}

	public void FreeObject(GameObject obj)
	{
		obj.gameObject.SetActive (false);
	}

	public List<GameObject> GetUsedObjects()
	{
		return _objectList.Where(item => item.activeSelf == true).ToList();
	}
}
