/*
 * Shows worn items in their equipment slots. For each equip type it instantiates a copy of the
 * item prefab under that slot's transform and marks both the copy and the knapsack item as fitted.
 * If the slot already held an item, that one is unmarked and its copy destroyed. Two arrays
 * indexed by (int)EquipTypeEnum hold per-slot state, which EquipUnloadOut reads, so a type must be
 * fitted before it is unloaded. SetPosi hands its new copy to EquipFitOut through the shared field
 * ga.
 */
using UnityEngine;

public class EquipFitOutUI : MonoBehaviour {
	/// <summary>
	/// Sized to the number of EquipTypeEnum values and indexed by (int)EquipType, one entry per
	/// slot; a null entry means nothing is worn there.
	/// </summary>
	public GameObject[] OutEquipUI=new GameObject[System.Enum.GetValues(typeof(EquipTypeEnum)).Length];//实际在玩家身上的装备
	/// <summary>
	/// Holds the "FixOut" child of the knapsack item worn in each slot; that child's parent carries
	/// the worn item's Equip.
	/// </summary>
	public GameObject[] OutEquipFixOutUI =new GameObject[System.Enum.GetValues(typeof(EquipTypeEnum)).Length];//知识面板上的FixOutUI

	public Transform WeaponPosi;
	public Transform JacketPosi;
	public Transform PantsPosi;
	public Transform ShoesPosi;
	public Transform WristbandPosi;
	public Transform NecklacePosi;

    public GameObject Goods_X;
	
	/// <summary>
	/// The copy made by the latest SetPosi call; EquipFitOut reads it right after its switch.
	/// </summary>
	private GameObject ga;

	CharacterKnapsack myKnapsack;

    // Use this for initialization
    void Start()
    {
		myKnapsack = GameObject.Find("_InitCharacter").GetComponent<CharacterKnapsack>();
	}

	/// <summary>
	/// The previous slot entries are read and cleared before the FixOut lookup and the ga
	/// assignment overwrite them. Reversing that order would unmark the new item instead of the old
	/// one.
	/// </summary>
	public void EquipFitOut(Equip myEquip){
         
		switch (myEquip.EquipType) {
		case EquipTypeEnum.Weapon:
			SetPosi(WeaponPosi);
			break;
		case EquipTypeEnum.Jacket:
            SetPosi(JacketPosi);
            break;
		case EquipTypeEnum.Pants:
			SetPosi(PantsPosi);
            break;
		case EquipTypeEnum.Shoes:
			SetPosi(ShoesPosi);
            break;
		case EquipTypeEnum.Wristband:
			SetPosi(WristbandPosi);
			break;
		case EquipTypeEnum.Necklace:
			SetPosi(NecklacePosi);
			break;
		}

		ga.GetComponent<Equip>().AssignEquip(myEquip);
		ga.GetComponent<Equip>().IsFitOut=true;
		myEquip.IsFitOut=true;

		if (OutEquipUI[(int)myEquip.EquipType]!=null) {
			OutEquipFixOutUI[(int)myEquip.EquipType].transform.parent.GetComponent<Equip>().IsFitOut=false;//之前的变成未穿上
			Messenger.Broadcast<Equip> ("UpdateEquipDate",OutEquipFixOutUI[(int)myEquip.EquipType].transform.parent.GetComponent<Equip>());
			OutEquipFixOutUI[(int)myEquip.EquipType].SetActive(false);
			Destroy(OutEquipUI[(int)myEquip.EquipType]);
		}

		// Only direct children are scanned, and the last one named "FixOut" wins. If there is
		// none, the slot keeps the previous item's entry.
		foreach (Transform go in myEquip.gameObject.transform) {
			if(go.gameObject.name=="FixOut"){
				OutEquipFixOutUI[(int)myEquip.EquipType]=go.gameObject;
                
			}
		}
		OutEquipUI [(int)myEquip.EquipType] = ga;
		Messenger.Broadcast<Equip> ("OutEquip",myEquip);
		myEquip.GetComponent<KnapsackGoodsShowUI> ().FixOut.gameObject.SetActive (true);
		Messenger.Broadcast<Equip>("UpdateEquipDate", myEquip);
	}

	/// <summary>
	/// Reverses EquipFitOut for the slot of myEquip's type. The item is found again through the
	/// stored FixOut parent, and both it and myEquip lose the fitted flag.
	/// </summary>
	public void EquipUnloadOut(Equip myEquip){
		Destroy(OutEquipUI[(int)myEquip.EquipType]);
		Messenger.Broadcast<Equip> ("UnfixEquip",myEquip);
		OutEquipFixOutUI [(int)myEquip.EquipType].transform.parent.GetComponent<Equip> ().IsFitOut = false;
		OutEquipFixOutUI [(int)myEquip.EquipType].transform.parent.GetComponent<KnapsackGoodsShowUI> ().FixOut.gameObject.SetActive (false);
		myEquip.IsFitOut = false;
		Messenger.Broadcast<Equip> ("UpdateEquipDate",myEquip);
    }

	/// <summary>
	/// Local scale and position are reset after parenting so the copy sits at the slot origin at
	/// normal size.
	/// </summary>
	void SetPosi(Transform Myparent){
		ga = Instantiate(Goods_X,Vector3.zero,Quaternion.identity)as GameObject;
		ga.transform.parent=Myparent;
		ga.GetComponent<KnapsackGoodsShowUI> ().Icon.depth=10;
		ga.transform.localScale=Vector3.one;
		ga.transform.localPosition=Vector3.zero;
	}
}
