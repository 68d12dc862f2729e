/*
 * Starts an asynchronous load of the scene named in LoadingStr.LoadingName as soon as this scene
 * starts.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	
	AsyncOperation async;
	
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(loadScreen());
	}
	
	
	
	IEnumerator loadScreen()
	{
		async=Application.LoadLevelAsync(LoadingStr.LoadingName);
		
		yield return async;
	}
}
