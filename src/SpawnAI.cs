/*
 * Picks one of the first three backgrounds at random and activates it if the list has that many,
 * then spawns the AI prefab at m_posSpawn; AIUIHealth looks that clone up by its "(Clone)" name.
 */
using UnityEngine;
using System.Collections.Generic;
public class SpawnAI : MonoBehaviour 
{
	public List<GameObject> m_listBg;
	public GameObject m_Aiprefab;
	public Transform m_posSpawn;
	void Start () 
	{
		int rdD = Random.RandomRange(0,3);
		if(rdD < m_listBg.Count)
		{
			m_listBg[rdD].SetActive(true);
		}
		Instantiate(m_Aiprefab,m_posSpawn.position,Quaternion.identity);
	}
	
}
