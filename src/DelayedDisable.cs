using UnityEngine;

public class DelayedDisable : MonoBehaviour {
	public float delayed=0;
	public float delayedTime=1f;
	// Use this for initialization
	void Start () {

	}
	
	/// <summary>
	/// Restarts on each enable, so every activation lasts delayedTime seconds.
	/// </summary>
	void OnEnable()
	{
		delayed=0;
	}
	
	// Update is called once per frame
	void Update () {
		if(delayed>delayedTime)
		{
			gameObject.SetActive(false);
		}
		else
		{
			delayed+=Time.deltaTime;
		}
	}
}
