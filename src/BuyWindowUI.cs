/*
 * Confirmation window for buying one shop equipment item. It is hidden by moving it to x 10000 and
 * shown by moving it back to the origin. BuyEquipWindow stores the price and item and shows the
 * prompt. ButtonEquipYes checks gold and bag space, then charges gold, moves the item into the
 * bag, destroys the shop copy and asks the shop for a replacement of the same type. The gold label
 * follows the UpdateCharacterGold message.
 */
using UnityEngine;
/// <summary>
/// 买窗口
/// </summary>
public class BuyWindowUI : MonoBehaviour
{
	public UILabel CharacterGoldUI;
	public UILabel Content;
	public WarningWindowUI WarningWindow;
	int myPrice ;//买价格
	Equip buyEquip;//购买装备
	CharacterProperty myProperty;
	CharacterKnapsack myKnapsack;
	ShopGoodsCreate myShopGoods;
	KnapsackGoodsCreate myKnapsackGoods;
	
	void Start () 
	{
		myProperty = GameObject.Find ("_InitCharacter").GetComponent<CharacterProperty>();
		myKnapsack = GameObject.Find ("_InitCharacter").GetComponent<CharacterKnapsack>();
		myShopGoods =GameObject.Find ("ControlScript").GetComponent<ShopGoodsCreate>();
		myKnapsackGoods =GameObject.Find ("ControlScript").GetComponent<KnapsackGoodsCreate>();
		
		Messenger.AddListener<int>("UpdateCharacterGold",UpdateCharacterGold);
		// Broadcasts the current gold once so the label is filled right after subscribing.
		Messenger.Broadcast<int>("UpdateCharacterGold",GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>().Gold);
		
		// Starts off-screen. Moving rather than deactivating avoids OnDisable, which would remove
		// the gold listener.
		gameObject.transform.localPosition = new Vector3(10000,0,0);
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener<int>("UpdateCharacterGold",UpdateCharacterGold);
	}
	
	/// <summary>
	/// 购买装备确认
	/// </summary>
	public void BuyEquipWindow(int price,string name ,Equip myEquip)
	{
		gameObject.transform.localPosition = new Vector3(0,0,0);
		myPrice = price;
		buyEquip = myEquip;
		
		Content.text = "You want to use " + price + " gold to buy " + ConvertNameItem.Instance.ConverAll(name);
		
	}
	/// <summary>
	/// 购买装备按钮 YES
	/// </summary>
	public void ButtonEquipYes()
	{
		// Hides first, so a failed check leaves only the warning window showing.
		gameObject.transform.localPosition = new Vector3(10000,0,0);
		if(myProperty.Gold - myPrice < 0)
		{
			WarningWindow.ShowWindow("Warning","Not enough gold！");
			return;
		}
		// Bag capacity is counted per equipment type.
		if(myKnapsack.GetAtKnapsackSize(buyEquip.EquipType) >= myKnapsack.GetMaxKnapsackSize(buyEquip.EquipType))
		{
			WarningWindow.ShowWindow("Warning","Backpack full, cleanup after purchase！");
			return;
		}
	
		Messenger.Broadcast<int>("ReduceGold",myPrice);
		// Read before DestroyImmediate, since the shop object is gone afterwards.
		EquipTypeEnum myEquipType = buyEquip.EquipType;
		// The bag and its UI are filled from the shop item while it still stands.
		int index = myKnapsack.AddEquip(buyEquip);
		// The slot index returned by the bag becomes the item's ID.
		buyEquip.EquipID = index;
		myKnapsackGoods.CreateKnapsackEquipItem(buyEquip);
		DestroyImmediate(buyEquip.gameObject);
		myShopGoods.CreateShopEquipItem(myEquipType);
	}
	
	/// <summary>
	/// 角色金币 
	/// </summary>
	public void UpdateCharacterGold(int val)
	{
		CharacterGoldUI.text = "Gold：" + val;
	}
	
	/// <summary>
	/// 购买装备按钮 NO
	/// </summary>
	public void ButtonNo()
	{
		gameObject.transform.localPosition = new Vector3(10000,0,0);
	}
}
