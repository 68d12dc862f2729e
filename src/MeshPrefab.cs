/*
 * Holds a Mesh reference assigned in the Inspector and has no behaviour.
 */
using UnityEngine;

public class MeshPrefab : MonoBehaviour {
	public Mesh mesh;
}
