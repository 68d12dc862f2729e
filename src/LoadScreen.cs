/*
 * Stores the target scene name, then loads the "Loading" scene, which reads it back.
 */
using UnityEngine;

public class LoadScreen : MonoBehaviour {
	public string ScreenName;
	public void LoadGameScreen ()
	{
		LoadingStr.LoadingName=ScreenName;
		
		Application.LoadLevel("Loading");
		
	}
}
