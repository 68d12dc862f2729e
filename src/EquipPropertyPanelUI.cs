/*
 * A floating panel that shows one item's name, type, required level, price and properties, with a
 * button to equip or remove it and another to sell it. The panel is hidden by moving it to x =
 * 10000, not by deactivating it. ShowEquipPropertyPanel stores the item in AtEquip, which
 * FitOutIsPutEquip and SaleEquip then act on, so it must run first. Equipping goes through
 * EquipFitOutUI and also updates the knapsack record, the orange-item check, the wing display and
 * the character panel.
 */
using UnityEngine;

public class EquipPropertyPanelUI : MonoBehaviour
{
    public UnityEngine.AudioClip EquipPutAudio;//穿装備聲
    public UnityEngine.AudioClip EquipOutAudio;//脱装备聲

    public CharacterPanelUI myC_PanelUI;
    public WarningWindowUI WarningWindow;
    public UISprite Back;
    public BoxCollider HideBack;//background
    public UILabel EquipName;//装备名字
    public UILabel EquipType;//装备类型
    public UILabel NeedLevel;//需要等级
    public UISprite Icon;//装备图標
    public UISprite IconBack;//装备图標Bg
    public UILabel SellPriceUI;//装备售价
    public UILabel FixedPropertyTitle;//固定属性title
    public UILabel FixedPropertyValue;//固定属性value
    public UILabel SecondPropertyTitle;//附加属性title
    public UILabel SecondPropertyValue;//附加属性value
    public UILabel Explain;//查看装备属性说明
    public GameObject SellGa;//出售按钮所在Ga
    public UILabel FitOutLabel;//穿装备按钮上显示的文字

    public Transform myUIRoot;
    /// <summary>
    /// Set by ShowEquipPropertyPanel; the equip and sell actions both read it.
    /// </summary>
    private Equip AtEquip;//在面板上显示属性的Equip;

    private EquipFitOutUI myFitOutUI;
    private CharacterProperty myProperty;
    private CharacterKnapsack myKnapsack;

    //公共
    public CharacterReClothes m_Clore;
    public ShowWing m_wingshow;

    // Use this for initialization
    void Start ()
    {
        myFitOutUI = GameObject.Find("ControlScript").GetComponent<EquipFitOutUI>();
        myProperty = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>();
        myKnapsack=GameObject.Find("_InitCharacter").GetComponent<CharacterKnapsack>();
        m_Clore = GameObject.Find("_InitCharacter").GetComponent<CharacterReClothes>();

        m_wingshow = GameObject.Find("_InitCharacter").GetComponentInChildren<ShowWing>();
        // Parks the panel far off screen; every method here hides it this way.
        gameObject.transform.localPosition=new Vector3(10000,0,0);
    }

    /// <summary>
    /// The panel is parented to the item and placed 170 units to its right, then reparented to
    /// myUIRoot at the end, keeping that world position. 'a' counts height cut from the 500-tall
    /// background: 24 per empty extra-property line, 150 when the extra block is hidden, and 110
    /// when the explanation is hidden.
    /// </summary>
    public void ShowEquipPropertyPanel(Equip myEquip){
		int a = 0;
		AtEquip = myEquip;
		gameObject.transform.parent = myEquip.transform;
		gameObject.transform.localPosition=new Vector3(170,0,0);
        Color myColor = Color.white;
        // These colors match KnapsackGoodsShowUI; any other quality stays white.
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

        EquipName.text = ConvertNameItem.Instance.ConverAll(myEquip.EquipName);//装备名字
		EquipName.color = myColor;
		string AtEquipType = string.Empty;
		switch (myEquip.EquipType) {
		case EquipTypeEnum.Weapon:
			AtEquipType = "Weapon";
			break;
		case EquipTypeEnum.Jacket:
			AtEquipType = "Jacket";
			break;
		case EquipTypeEnum.Pants:
			AtEquipType = "Pants";
			break;
		case EquipTypeEnum.Shoes:
			AtEquipType = "Shoes";
			break;
		case EquipTypeEnum.Wristband:
			AtEquipType = "Wristband";
			break;
		case EquipTypeEnum.Necklace:
			AtEquipType = "Necklace";
			break;
		}
		EquipType.text = "Type：" + AtEquipType ;//装备类型
        NeedLevel.text = "Required Level：" + myEquip.EquipLevel;//需求等级
        Icon.spriteName = myEquip.EquipSpriteIconName;//装备图標
		IconBack.color = myColor;//装备图標Bg
		SellPriceUI.text="Sale price：" +myEquip.SellPrice.ToString();//装备售价
		FixedPropertyTitle.color=myColor;//固定属性title
		FixedPropertyValue.text = string.Empty;//固定属性value
		FixedPropertyValue.color=myColor;
		// Each line reads "name：value". A property that PropertyIsFloat flags is scaled by 100 and
		// shown with two decimals and a percent sign, so 0.05 becomes "5.00%". Other properties
		// are rounded with f0, so 12.6 becomes "13". No newline follows the last line.
		for (int i=0;i<myEquip.EquipFixedPropertyName.Length;i++) {
			FixedPropertyValue.text = FixedPropertyValue.text + myEquip.ConvertPropertyName (myEquip.EquipFixedPropertyName[i]) + "：";
			float Value1=myEquip.EquipFixedPropertyValue[i];
			bool isFloat1=myEquip.PropertyIsFloat(myEquip.EquipFixedPropertyName[i].ToString());
			Value1 = Value1 * (isFloat1 ? 100 : 1);
			FixedPropertyValue.text = FixedPropertyValue.text + Value1.ToString(isFloat1 ? "f2" : "f0");
			if(isFloat1){
				FixedPropertyValue.text+="%";
			}
			if(i!=myEquip.EquipFixedPropertyName.Length-1){
				FixedPropertyValue.text+='\n';
			}

		}
		//如果不是白色或蓝色物品没有附加属性
		if (myEquip.EquipQuality != EquipQualityEnum.White&&myEquip.EquipQuality != EquipQualityEnum.Blue) {
			SecondPropertyTitle.gameObject.SetActive(true);
			SecondPropertyTitle.color=myColor;
			SecondPropertyValue.text=string.Empty;
			SecondPropertyValue.color=myColor;
			int j=0;
			for (j=0;j<myEquip.EquipSecondPropertyName.Length;j++) {
				SecondPropertyValue.text = SecondPropertyValue.text + myEquip.ConvertPropertyName (myEquip.EquipSecondPropertyName[j]) + "：";
				float Value2=myEquip.EquipSecondPropertyValue[j];
				bool isFloat2=myEquip.PropertyIsFloat(myEquip.EquipSecondPropertyName[j].ToString());
				Value2 = Value2 * (isFloat2 ? 100 : 1);
				SecondPropertyValue.text = SecondPropertyValue.text + Value2.ToString(isFloat2 ? "f2" : "f0");
				if(isFloat2){
					SecondPropertyValue.text+="%";
				}
				if(j!=myEquip.EquipSecondPropertyName.Length-1){
					SecondPropertyValue.text+='\n';
				}
			}
			// After the loop, j equals the property count. With 3 properties the body runs twice
			// (j = 3, 4), adding 2 newlines and 48 to a. With 5 or more, nothing is added.
			while(j++<5){
				SecondPropertyValue.text+='\n';
				a+=24;
			}
		}
		else {
			SecondPropertyTitle.gameObject.SetActive(false);
			a+=150;
		}
		Debug.Log ("Show Info Item");
		//如果是拿着的武器
		if (myEquip.EquipType != EquipTypeEnum.Weapon) {
			Explain.gameObject.SetActive(false);
			a+=110;
		}
		else {
			Explain.gameObject.SetActive(true);
		}
		SellGa.gameObject.SetActive (myEquip.IsFitOut ? false : true);//如果装备以穿上 "出售"不显示， 没有穿上 "出售"显示

		FitOutLabel.text = myEquip.IsFitOut ? "Remove" : "Equip";//如果装备以穿上 穿脱装备按钮上显示 脱样， 没有穿上  按钮上显示 穿上

		// For example, a white jacket gives a = 150 + 110 = 260, so the background becomes 280 by
		// 240.
		Back.SetDimensions (280, 500 - a);
		gameObject.transform.parent = myUIRoot;
		// The collider is sized after SetDimensions so it matches the resized background.
		HideBack.size = new Vector3(Back.localSize.x, Back.localSize.y, 0);
    }

	//穿脱装备
	public void FitOutIsPutEquip(){//穿脱装备
        //装备没穿上
        Equip myequip = AtEquip;
        myKnapsack.GetEquipItem(myequip.EquipType, myequip.EquipID).IsFitOut = false;
		if(!AtEquip.IsFitOut){
			// If the item's level is above the character's level, the panel is hidden and the
			// method returns without equipping.
			if (AtEquip.EquipLevel > myProperty.C_property.Level) {
				WarningWindow.ShowWindow ("Warning", "Character level is insufficient!");
				gameObject.transform.localPosition=new Vector3(10000,0,0);
				//显示信息界面：等级不足
				return;
			}
			else{
				//播放穿装备音效
				Camera.main.GetComponent<AudioSource>().PlayOneShot(EquipPutAudio);
				myFitOutUI.EquipFitOut (AtEquip);
				myKnapsack.GetEquipItem(myequip.EquipType,myequip.EquipID).IsFitOut=true;
				myProperty.CheckItemsOrange();
				m_wingshow.ShowWingEquipItems();
            }
		}
		//装备穿上
		else{
			//播放脱装备音效
			Camera.main.GetComponent<AudioSource>().PlayOneShot(EquipOutAudio);
			myFitOutUI.EquipUnloadOut (AtEquip);
			myProperty.CheckItemsOrange();
			m_wingshow.ShowWingEquipItems();
        }
		// Both successful branches end here, hiding the panel and refreshing the character's
		// property display.
		gameObject.transform.localPosition=new Vector3(10000,0,0);
		myC_PanelUI.UpdatePropertyUI ();
	}

	//出售装备 获得出售装备的钱
	public void SaleEquip(){
		Messenger.Broadcast<int> ("AddGold", AtEquip.SellPrice);
		myKnapsack.DelEquip(AtEquip.EquipType,AtEquip.EquipID);
		Destroy(AtEquip.gameObject);
		HideEquipPropertyPanel ();
    }
    public void HideEquipPropertyPanel()
    {
        gameObject.transform.localPosition = new Vector3(10000, 0, 0);
    }
}
