/*
 * Builds and attaches a weapon model to a character's hand mount. UpdateWeaponModel turns a weapon
 * level and an orange flag into a Resources path, loads that prefab, and passes it to
 * SetCharacterWeaponModel. SetCharacterWeaponModel replaces any current model and fixes its pose
 * under WeaponPosi. Start does this for the fight opponent unless m_isDemo is set, in which case a
 * caller such as an info panel must call UpdateWeaponModel itself.
 */
using UnityEngine;
/// <summary>
/// Create weapon for player;
/// </summary>
public class AICreateWeapon : MonoBehaviour 
{
	public Transform WeaponPosi;
	public GameObject WeaponModel;
	public GameObject AtCharacterWeaponModel;
	public bool m_isDemo;

	void Start ()
	{
		if(m_isDemo)
			return;
		UpdateWeaponModel (ManageSaveData.m_dataPlayerFight.idlvWeapon, ManageSaveData.m_dataPlayerFight.WeaponOrange);
	}

	/// <summary>
	/// Destroys the previous instance first, so at most one weapon stays under the mount; the
	/// hard-coded local offset, rotation and scale line the prefab up with WeaponPosi.
	/// </summary>
	public void SetCharacterWeaponModel (GameObject ga)
	{
		if(WeaponModel != null)
		{
			Destroy(WeaponModel);
		}
		WeaponModel = Instantiate(ga,Vector3.zero,Quaternion.identity) as GameObject;
		WeaponModel.transform.parent = WeaponPosi.transform;
		WeaponModel.transform.localPosition = new Vector3(-0.0363f,0.0075f,-0.0073f);
		WeaponModel.transform.localRotation = Quaternion.Euler(new Vector3(48.12383f,-92.34637f,94.82011f));
		WeaponModel.transform.localScale = new Vector3(0.32f,0.48f,0.32f);
	}

	public void UpdateWeaponModel(int LV,int weaponOrange)
	{
		Debug.Log("lv "+LV);
		string PartStr = "CharacterModel/Weapon/";
		// Levels map to models by integer division: level 0 is Common/Weapon0; orange with level
		// 25 gives Orange/Weapon2; otherwise level 12 gives Common/Weapon2.
		if(LV == 0)
			PartStr +="Common/Weapon0";
		else if(weaponOrange == 1 && LV >= 10)
			PartStr +="Orange/Weapon"+(LV/10).ToString();
		else
			PartStr +="Common/Weapon"+(LV/5).ToString();
		Debug.Log("Part :"+PartStr);
		AtCharacterWeaponModel = Resources.Load(PartStr,typeof(GameObject)) as GameObject;
		SetCharacterWeaponModel (AtCharacterWeaponModel);
	}
}
