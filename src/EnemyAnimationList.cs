/*
 * Empty component: Start and Update have no body.
 */
using UnityEngine;

public class EnemyAnimationList : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
