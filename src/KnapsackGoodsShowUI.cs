/*
 * Sets up one knapsack cell. Start sets its icon and tints its back by quality, using the same
 * colors as the property panel. ShowProperty opens the property panel for the cell's item.
 */
using UnityEngine;

public class KnapsackGoodsShowUI : MonoBehaviour {
    public UISprite Icon;
	public UISprite FixOut;
	public UISprite Back;
	private Equip myEquip;//装备属性类
	private EquipPropertyPanelUI myPropertyPanelUI;//信息面板脚本

    // Use this for initialization
    void Start () {
		// Without an Equip, Start exits before myEquip and the panel reference are set.
		if(GetComponent<Equip>()==null){
			return;
		}
		myEquip = GetComponent<Equip> ();
		myPropertyPanelUI = GameObject.Find("Equip_Property_Panel").GetComponent<EquipPropertyPanelUI>();
        Icon.spriteName = myEquip.EquipSpriteIconName;
		Color myColor = Color.white;
		switch (myEquip.EquipQuality) {
		case EquipQualityEnum.White:
			myColor=new Color(1f,1f,1f);
			break;
		case EquipQualityEnum.Blue:
			myColor=new Color(0.19f,0.39f,1f);
			break;
		case EquipQualityEnum.PurPle:
			myColor=new Color(0.58f,0.24f,1f);
			break;
		case EquipQualityEnum.Orange:
			myColor=new Color(1f,0.62f,0f);
			break;
		case EquipQualityEnum.Red:
			myColor=new Color(1f,0f,0f);
			break;
		}
		Back.color = myColor;
    }

	//显示装备属性
	public void ShowProperty(){						
		myPropertyPanelUI.ShowEquipPropertyPanel (myEquip);
		// The guide advances only while its instance exists and the item shown is a weapon.
		if (GuideControllLv5.Instance != null && myEquip.EquipType==EquipTypeEnum.Weapon) {
			GuideControllLv5.Instance.SHowNextTartget();
		}
    }
}
