/*
 * Creates one copy of the prefab at this position that survives scene loads, unless an active
 * object with the prefab's name already exists.
 */
using UnityEngine;

public class InstantionPrefab : MonoBehaviour {
		public GameObject prefabs;
		GameObject myInstacePrefabs;
		// Use this for initialization
		void Awake () {
		 	
		 	if(GameObject.Find(prefabs.name)==null)
		 	{
				myInstacePrefabs=(GameObject)Object.Instantiate(prefabs,transform.position,Quaternion.identity);
				DontDestroyOnLoad (myInstacePrefabs);
				myInstacePrefabs.name=prefabs.name;	
			}
		}
	}
