/*
 * Fills one shop item's icon, level, price and name from the Equip component on the same object
 * and colours the name by quality. A buy click is forwarded to the BuyWindowUI on the object named
 * "Buy_Window". The Equip component must be present by Start, since every label reads myEquip.
 */
using UnityEngine;

public class ShopGoodsShowUI : MonoBehaviour {
	
	public UISprite Icon;
	public UILabel Lv;
	public UILabel Gold;
	public UILabel Name;
	
	private BuyWindowUI BuyWindow;
	
	private Equip myEquip;
	
	void Start () 
	{	
		
		if(GetComponent<Equip>() != null)
		{
			myEquip = GetComponent<Equip>();
		}
		
		BuyWindow = GameObject.Find ("Buy_Window").GetComponent<BuyWindowUI>();
		
		Icon.spriteName = myEquip.EquipSpriteIconName;
		Lv.text = "LV " + myEquip.EquipLevel;
		Gold.text = "Gold： " + myEquip.BuyPrice;
		Name.text = ConvertNameItem.Instance.ConverAll((myEquip.EquipName).ToString());
		Name.text = (myEquip.m_nameshowItem).ToString();
		
		// These are the same white, blue and purple quality colours used for drawn reward names.
		if(myEquip.EquipQuality == EquipQualityEnum.White)
		{
			Name.gradientBottom = new Color(1,1,1);
			Name.gradientTop = new Color(1,1,1);
		}
		if(myEquip.EquipQuality == EquipQualityEnum.Blue)
		{
			Name.gradientBottom = new Color(0.19f,0.39f,1);
			Name.gradientTop = new Color(0.19f,0.39f,1);
		}
		if(myEquip.EquipQuality == EquipQualityEnum.PurPle)
		{
			Name.gradientBottom = new Color(0.58f,0.24f,1);
			Name.gradientTop = new Color(0.58f,0.24f,1);
		}
		
	}
	
	public void BuyEquipGoods()
	{
		// Passes the price, the name and the Equip itself; BuyWindowUI carries out the purchase.
		BuyWindow.BuyEquipWindow(myEquip.BuyPrice,myEquip.EquipName,myEquip);
	}
	
}
