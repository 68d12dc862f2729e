/*
 * Sells HP and MP potions at one price derived from the character level. A purchase is refused
 * when that potion type already has 10 or more in the bag, or when gold would go negative. A
 * purchase is made by broadcasting ReduceGold and AddProp and then refreshing the bag's item UI.
 * Start looks up the character and control objects by name.
 */
using UnityEngine;

public class BuyPotionUI : MonoBehaviour {

	public UILabel Golds;
	public WarningWindowUI WarningWindow;
	CharacterProperty myProperty;				//角色属性
	CharacterKnapsack myKnapsack;				//角色背包
	int myPrice ;								//商品价格
	KnapsackGoodsCreate myKnapsackGoods;		//角色背包物品生成（用于更新道具UI）
	const int HpMpMax = 10;						//HPMP最大值=10
	// Use this for initialization
	void Start () 
	{
		myProperty = GameObject.Find ("_InitCharacter").GetComponent<CharacterProperty>();
		myKnapsack = GameObject.Find ("_InitCharacter").GetComponent<CharacterKnapsack>();
	    myKnapsackGoods = GameObject.Find ("ControlScript").GetComponent<KnapsackGoodsCreate>();
		// Computed once here, so it reflects the level at the time this panel started. Level 3
		// gives 350.
		myPrice = myProperty.C_property.Level * 50 + 200;
		Golds.text = "Gold：" + myPrice;
	}
	
	public void BuyHPPotion()
	{
		//如果已有HPMP全满
		if(myKnapsack.PropItem[(int)PropEnum.HPPotion] >= HpMpMax)
		{
			WarningWindow.ShowWindow("Warning", "The number of HP vials reaches its maximum!");
			return;
		}
		//如果金币不够
		if(myProperty.Gold - myPrice < 0)
		{
			WarningWindow.ShowWindow("Warning", "Not enough gold！");
			return;
		}
		Messenger.Broadcast<int>("ReduceGold",myPrice);
		Messenger.Broadcast<PropEnum>("AddProp",PropEnum.HPPotion);
		myKnapsackGoods.UpdatePropUI();
	}
	
	public void BuyMPPotion()
	{
		//如果已有HPMP全满
		if(myKnapsack.PropItem[(int)PropEnum.MPPotion] >= HpMpMax)
		{
			WarningWindow.ShowWindow("Warning", "The number of MP vials reaches its maximum");
			return;
		}
		//如果金币不够
		if(myProperty.Gold - myPrice < 0)
		{
			WarningWindow.ShowWindow("Warning", "Not enough gold！");
			return;
		}
		Messenger.Broadcast<int>("ReduceGold",myPrice);
		Messenger.Broadcast<PropEnum>("AddProp",PropEnum.MPPotion);
		myKnapsackGoods.UpdatePropUI();
	}
}
