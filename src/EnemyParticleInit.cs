/*
 * Positions an effect relative to a target, then unparents it so it keeps that world pose without
 * following.
 */
using UnityEngine;

public class EnemyParticleInit : MonoBehaviour {

	public Vector3 OffsetPist;

	public Vector3 Rotation;

	public void InitParticlePosi(Transform Tposi)
	{
		transform.parent = Tposi;

		transform.localPosition = OffsetPist;
		transform.localEulerAngles = Rotation;
		transform.localScale = Vector3.one;

		transform.parent = null;
	}
}
