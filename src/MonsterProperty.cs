/*
 * Spawn data for one monster type read from the level XML: prefab, scale, level, stat multipliers
 * and per-stage spawn counts in CreateSize.
 */
using UnityEngine;

public struct MonsterProperty
{
	public GameObject Model;
	public Vector3 ModelScale;
	public int Level;
	public string Name;
	public int[] CreateSize;
	public float HPMultiply;
	public float ATKMultiply;
	public float DEFMultiply;

	public MonsterProperty(GameObject ga,Vector3 scale,int level,string name,Color nameColor,int[] createSize,float hpMult,float atkMult,float defmult)
	{
		Model = ga;
		ModelScale = scale;
		Level = level;
		Name = name;
		CreateSize = new int[createSize.Length];
		// CreateSize keeps the caller's array itself, so both share later changes.
		CreateSize = createSize;
		HPMultiply = hpMult;
		ATKMultiply = atkMult;
		DEFMultiply = defmult;
	}
}
