/*
 * Keeps the player's inventory: six equipment dictionaries, one per type, each keyed by its own
 * counter, plus per-type capacity and count arrays and a consumable count array saved to
 * PlayerPrefs. Start subscribes the prop methods to Messenger events, reloads prop counts through
 * SetProp, and sets every capacity to 42. AddEquip stores a copy under the next ID of its type,
 * broadcasts "SaveEquipData" when that ID is positive, and raises the type's count. DelEquip
 * removes by ID, broadcasts "DelEquipData" and lowers the count. GetEquipList hands out copies,
 * while GetEquipItem returns the stored instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterKnapsack : MonoBehaviour
{
	/// <summary>
	/// Only HP and MP potions are clamped to this; other props have no upper limit.
	/// </summary>
	private const int HpMpMax = 10;//hp mp上限

	// 背包装备拥有的Dic，以ID判断属于哪一件
	private int WeaponID;
	/// <summary>
	/// Counters increase before use and never decrease, so IDs start at 1 and are not reused; add,
	/// add, delete 1, add gives IDs 1, 2, 3.
	/// </summary>
	private Dictionary<int, Equip> WeaponItem = new Dictionary<int, Equip>();
	private int JacketID;
	private Dictionary<int, Equip> JacketItem = new Dictionary<int, Equip>();
	private int PantsID;
	private Dictionary<int, Equip> PantsItem = new Dictionary<int, Equip>();
	private int ShoesID;
	private Dictionary<int, Equip> ShoesItem = new Dictionary<int, Equip>();
	public int WristbandID;
	public Dictionary<int, Equip> WristbandItem = new Dictionary<int, Equip>();
	private int NecklaceID;
	private Dictionary<int, Equip> NecklaceItem = new Dictionary<int, Equip>();
	
	// 背包容量
	public int[] KnapsackMaxSize = new int[ System.Enum.GetValues(typeof(EquipTypeEnum)).Length ];
	// 当前背包容量
	public int[] KnapsackAtSize = new int[ System.Enum.GetValues(typeof(EquipTypeEnum)).Length ];
	
	// 消耗品
	public int[] PropItem = new int[ System.Enum.GetValues(typeof(PropEnum)).Length ];


	void Start ()
	{
		Messenger.AddListener<PropEnum>("AddProp", AddProp);
		Messenger.AddListener<PropEnum>("ReduceProp", ReduceProp);
		Messenger.AddListener<PropEnum, int>("SetProp", SetProp);

		// 读取值
		for (int i = 0; i < System.Enum.GetValues(typeof(PropEnum)).Length; i++)
		{
			// Loading through SetProp applies the same clamping and writes the clamped value back;
			// a missing key reads as 0.
			SetProp((PropEnum)i, PlayerPrefs.GetInt( ((PropEnum)i).ToString(), 0 ));
		}

		for (int i = 0; i < KnapsackMaxSize.Length; i++)
		{
			// Overrides any capacity set in the Inspector.
			KnapsackMaxSize[i] = 42;//背包容量
		}
	}
	
	
	#region ===外部调用相关API===
	/// <summary>
	/// 获取背包最大容量
	/// </summary>
	public int GetMaxKnapsackSize(EquipTypeEnum eType)
	{
		return KnapsackMaxSize[(int)eType];
	}

	/// <summary>
	/// 获取当前背包容量
	/// </summary>
	public int GetAtKnapsackSize(EquipTypeEnum eType)
	{
		return KnapsackAtSize[(int)eType];
	}

	/// <summary>
	/// 是否能继续添加装备
	/// </summary>
	public bool IsKnapsackVolume(EquipTypeEnum eType)
	{
		// True while the count is below the cap; 41 of 42 gives true, 42 of 42 gives false.
		return KnapsackAtSize[(int)eType] < KnapsackMaxSize[(int)eType] ? true : false;
	}

	/// <summary>
	/// 查询指定道具的数量
	/// </summary>
	public int GetPropValue(PropEnum myProp)
	{
		return PropItem[(int)myProp];
	}
	#endregion



	// 查询指定装备列表
	public List<Equip> GetEquipList(EquipTypeEnum myType)
	{
		// A type outside the switch returns an empty list.
		List<Equip> _Equips = new List<Equip>();
		switch (myType)
		{
			case EquipTypeEnum.Weapon:
				EquipList(WeaponItem, _Equips);
				break;
			case EquipTypeEnum.Jacket:
				EquipList(JacketItem, _Equips);
				break;
			case EquipTypeEnum.Pants:
				EquipList(PantsItem, _Equips);
				break;
			case EquipTypeEnum.Shoes:
				EquipList(ShoesItem, _Equips);
				break;
			case EquipTypeEnum.Wristband:
				EquipList(WristbandItem, _Equips);
				break;
			case EquipTypeEnum.Necklace:
				EquipList(NecklaceItem, _Equips);
				break;
		}
		return _Equips;
	}

	private void EquipList(Dictionary<int, Equip> myEquipD, List<Equip> myEquips)
	{
		int i = 0;

		// Each stored item is copied into a new Equip, so callers editing the list do not change
		// the inventory.
		foreach (Equip item in myEquipD.Values)
		{
			Equip _Equip = new Equip();
			_Equip.AssignEquip (item);
			myEquips.Add(_Equip);
			myEquips[i++].AssignEquip (item);
		}
	}

	// 根据ID查找装备
	public Equip GetEquipItem(EquipTypeEnum myType, int ID)
	{
		Equip _Equip = new Equip();
		Debug.Log("Id"+ID);
		Debug.Log(myType);
		switch (myType)
		{
			case EquipTypeEnum.Weapon:
				return EquipItem (WeaponItem, ID);
			case EquipTypeEnum.Jacket:
				return EquipItem (JacketItem, ID);
			case EquipTypeEnum.Pants:
				return EquipItem (PantsItem, ID);
			case EquipTypeEnum.Shoes:
				return EquipItem (ShoesItem, ID);
			case EquipTypeEnum.Wristband:
				return EquipItem (WristbandItem, ID);
			case EquipTypeEnum.Necklace:
				return EquipItem (NecklaceItem, ID);
		}
		return null;
	}

	private Equip EquipItem(Dictionary<int, Equip> myEquipD, int ID)
	{
		// Scans the values by EquipID instead of looking up by key; the Add* methods set EquipID
		// equal to the key, so both agree. Returns the stored object itself, or null when nothing
		// matches.
		foreach (Equip i in myEquipD.Values)
		{
			if (i.EquipID == ID)
				return i;
		}
		return null;
	}

	// 添加装备
	public int AddEquip(Equip myEquip)
	{
		// Only the copy is stored and given an ID; the caller's object keeps its own EquipID.
		Equip _Equip = new Equip ();
		_Equip.AssignEquip (myEquip);
		int idTemp = 0;
		switch (myEquip.EquipType)
		{
			case EquipTypeEnum.Weapon:
				idTemp = AddWeapon (_Equip);
				break;
			case EquipTypeEnum.Jacket:
				idTemp = AddJacket (_Equip);
				break;
			case EquipTypeEnum.Pants:
				idTemp = AddPants (_Equip);
				break;
			case EquipTypeEnum.Shoes:
				idTemp = AddShoes (_Equip);
				break;
			case EquipTypeEnum.Wristband:
				idTemp = AddWristband (_Equip);
				break;
			case EquipTypeEnum.Necklace:
				idTemp = AddNecklace (_Equip);
				break;
		}

		_Equip.EquipID =idTemp;
		// Each Add* method returns at least 1, so only a type outside the switch leaves 0 and
		// skips the broadcast.
		if (idTemp > 0)
		{
			Messenger.Broadcast<Equip>("SaveEquipData", _Equip);
		}
		KnapsackAtSize [(int)myEquip.EquipType]++;
		Debug.Log("add Equip "+myEquip.EquipName);
		return idTemp;
	}

	#region ===消耗品===
	// 添加
	public void AddProp(PropEnum myProp)
	{
		PropItem[(int)myProp]++;
		// The clamp runs after the increment; an HP count of 10 goes to 11 and back to 10. The
		// value is saved under the enum's name.
		if(PropItem[(int)myProp]>HpMpMax&&(myProp==PropEnum.HPPotion||myProp==PropEnum.MPPotion))
		{
			PropItem[(int)myProp]=HpMpMax;
		}
		PlayerPrefs.SetInt (myProp.ToString (), PropItem[(int)myProp]);
	}

	// 消耗
	public void ReduceProp(PropEnum myProp)
	{
		// Floors at zero, so reducing an empty prop keeps it at 0.
		PropItem[(int)myProp]--;
		if (PropItem[(int)myProp] < 0)
		{
			PropItem[(int)myProp] = 0;
		}
		PlayerPrefs.SetInt (myProp.ToString (), PropItem[(int)myProp]);
	}

	public void SetProp(PropEnum myProp,int val)
	{
		// Negative input becomes 0; for potions, values above HpMpMax become HpMpMax.
		PropItem[(int)myProp] = val;
		if (PropItem[(int)myProp] < 0)
		{
			PropItem[(int)myProp] = 0;
		}
		if (PropItem[(int)myProp] > HpMpMax&&(myProp==PropEnum.HPPotion||myProp==PropEnum.MPPotion))
		{
			PropItem[(int)myProp] = HpMpMax;
		}
		PlayerPrefs.SetInt (myProp.ToString (), PropItem[(int)myProp]);
	}
	#endregion


	// 添加各类装备
	private int AddWeapon(Equip myEquip)
	{
		WeaponID++;
		WeaponItem.Add (WeaponID, myEquip);
		myEquip.EquipID = WeaponID;
		return WeaponID;
	}

	private int AddJacket(Equip myEquip)
	{
		JacketID++;
		JacketItem.Add (JacketID, myEquip);
		myEquip.EquipID = JacketID;
		return JacketID;
	}

	private int AddPants(Equip myEquip)
	{
		PantsID++;
		PantsItem.Add (PantsID, myEquip);
		myEquip.EquipID = PantsID;
		return PantsID;
	}

	private int AddShoes(Equip myEquip)
	{
		ShoesID++;
		ShoesItem.Add (ShoesID, myEquip);
		myEquip.EquipID = ShoesID;
		return ShoesID;
	}

	private int AddWristband(Equip myEquip)
	{
		WristbandID++;
		WristbandItem.Add (WristbandID, myEquip);
		myEquip.EquipID = WristbandID;
		return WristbandID;
	}

	private int AddNecklace(Equip myEquip)
	{
		NecklaceID++;
		NecklaceItem.Add (NecklaceID, myEquip);
		myEquip.EquipID = NecklaceID;
		return NecklaceID;
	}

	// 删除装备
	public void DelEquip(EquipTypeEnum myType, int id)
	{
		switch (myType)
		{
		case EquipTypeEnum.Weapon:
			DelWeapon (id);
			break;
		case EquipTypeEnum.Jacket:
			DelJacket (id);
			break;
		case EquipTypeEnum.Pants:
			DelPants (id);
			break;
		case EquipTypeEnum.Shoes:
			DelShoes (id);
			break;
		case EquipTypeEnum.Wristband:
			DelWristband (id);
			break;
		case EquipTypeEnum.Necklace:
			DelNecklace (id);
			break;
		}

		// 广播，通知UI关闭指定的按钮
		Messenger.Broadcast<EquipTypeEnum, int>("DelEquipData", myType, id);

		KnapsackAtSize [(int)myType]--;
	}

	// 删除指定位置的装备
	public void DelWeapon(int id)
	{
		// An ID that is not present is ignored.
		if (WeaponItem.ContainsKey (id)) {
			WeaponItem.Remove (id);
			Debug.Log ("Delete Weapon");
		}
	}

	public void DelJacket(int id)
	{
		if (JacketItem.ContainsKey (id)){
			JacketItem.Remove (id);
			Debug.Log ("Delete Jacket");
		}
	}

	public void DelPants(int id)
	{
		if (PantsItem.ContainsKey (id)){
			PantsItem.Remove (id);
		}
	}

	public void DelShoes(int id)
	{
		if (ShoesItem.ContainsKey (id)){
			ShoesItem.Remove (id);
		}
	}

	public void DelWristband(int id)
	{
		if (WristbandItem.ContainsKey (id)){
			WristbandItem.Remove (id);
		}
	}

	public void DelNecklace(int id)
	{
		if (NecklaceItem.ContainsKey (id)){
			NecklaceItem.Remove (id);
		}
	}
}
