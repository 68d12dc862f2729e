/*
 * Runs the in-level pause menu and the flow that follows a victory. PassLevel saves progress to
 * PlayerPrefs and arms timers that Update steps through in order: a slow-motion phase at
 * TimeScale, a delay of FanPaiDelayTime, then the card panel FanPaiGa with a SurplusTime
 * countdown. After the countdown, the scene goes through "Loading" to "GamePrepare". While the
 * panel is shown, the Common and Advanced buttons each draw a random reward, either gold or a new
 * Equip added to the knapsack, shown in the slot clicked.
 */
using UnityEngine;
using System.Collections;

public class PassLevelControlUI : MonoBehaviour {
	public GameObject m_panelPause;
	/// <summary>
	/// Time.timeScale is set to this during slow motion after a win; 0.2 runs the game at a fifth
	/// of normal speed.
	/// </summary>
	public float TimeScale = 0.2f;
	public void Pause()
	{
		// A timeScale of zero freezes time-scaled motion and Update's Time.deltaTime countdowns
		// until Resume sets it back to 1.
		Time.timeScale = 0;
		m_panelPause.SetActive(true);
	}
	public void Resume()
	{
		m_panelPause.SetActive(false);
		Time.timeScale = 1;
	}
	public void RateGame()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.rpgninjawarrior&hl=en");
	}
	public void MainMenu()
	{
		// Gives a level 5 white weapon when the character is level 5 or higher while the
		// "GuideLv5" key is 0 or unset. LoadMenu repeats the same check.
		if(myC_property.C_property.Level >=5 && PlayerPrefs.GetInt("GuideLv5") == 0)
		{
			Equip myEquip = new Equip();
			myEquip.InitEquip(EquipTypeEnum.Weapon,5,EquipQualityEnum.White);
			myKnapsack.AddEquip(myEquip);
		}
		// The time scale is reset because this may be called from the pause panel, where it is 0.
		Time.timeScale = 1;
		UnityAdsControll.Instance.ShowAdFull();
		LoadingStr.LoadingName = "GamePrepare";
		Application.LoadLevel("Loading");
	}
	public GameObject FanPaiGa;
	
	public GameObject BoxCollideShadeCommon;
	public GameObject BoxCollideShadeAdvanced;
	
	public GameObject ReturnTownGa;
	
	//Windown挑战胜利结算
	public UIPlayTween DefaultCommonPai;
	
	public UISprite[] CommonGoodsIcon;
	public UISprite[] AdvancedGoodsIcon;//Icon替换
	
	public UILabel[] CommonGoodsName;
	public UILabel[] AdvancedGoodsName;
	
	public UILabel[] AdvancedGoldLab;
	
	public UILabel SurplusTimeLabel;
	
	public float FanPaiDelayTime;
	public float SurplusTime;
	
	public float SlowSpeedTimeS;
	
	private ScreenDataControl myScreenData;
	
	private int FanPanCommonIndex;
	
	private int FanPanAdvancedIndex;
	
	private CharacterKnapsack myKnapsack;
	
	private CharacterProperty myC_property;
	
	private float atSurplusTime;
	
	private float atSlowSpeedTimeS;
	
	private float atFanPaiDelayTime;
	
	private bool isFanPai;
	
	private bool isCommonFanPai;

	void Start () 
	{
		myScreenData = GameObject.Find("_InitCharacter").GetComponent<ScreenDataControl>();
		myKnapsack = GameObject.Find("_InitCharacter").GetComponent<CharacterKnapsack>();
		myC_property = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>();
		
		for(int i =0; i< AdvancedGoldLab.Length; i++)
		{
			// Computed once here with the same formula as FanPaiAdvanced's cost. At level 10 it
			// shows 10*150+200 = 1700, and later level changes are not reflected.
			AdvancedGoldLab[i].text = "Cost " + ((myC_property.C_property.Level*150)+200).ToString() + " gold";
		}
		
		FanPaiGa.SetActive(false);
		ReturnTownGa.SetActive(false);
	}
	
	void Update () 
	{
		if(atSurplusTime > 0)
		{
			// The cast truncates, so 4.7 seconds left shows as 4.
			SurplusTimeLabel.text = "Remaining time：" + ((int)atSurplusTime).ToString() + "S";
			atSurplusTime -= Time.deltaTime;
			
			if(atSurplusTime <= 0)
			{
				// If no common card was drawn before time ran out, slot 0 is flipped and drawn
				// automatically.
				if(!isCommonFanPai)
				{
					DefaultCommonPai.Play(true);
					Common1();
				}
				
				StartCoroutine (WaitSetActive(1.2f,FanPaiGa,false));
				
				StartCoroutine (LoadMenu());
				
				FanPaiGa.GetComponent<UIPlayTween>().Play(false);
			}
		}
		
		// Time.deltaTime is scaled, so at TimeScale 0.2 each second of SlowSpeedTimeS lasts five
		// real seconds.
		if(atSlowSpeedTimeS > 0)
		{
			Time.timeScale = TimeScale;
			
			atSlowSpeedTimeS -= Time.deltaTime;
		}
		// The strict < 0 test means this phase starts only once the slow-motion countdown has
		// dropped below zero. SlowSpeedTimeS must therefore be positive for the card panel to
		// appear.
		if(atSlowSpeedTimeS < 0 && isFanPai)
		{
			if(atFanPaiDelayTime > 0)
			{
				atFanPaiDelayTime -= Time.deltaTime;
			}
			if(atFanPaiDelayTime <= 0)
			{
				// Starts the card countdown and clears isFanPai, so this block runs once per win.
				atSurplusTime = SurplusTime;
				isFanPai = false;
				FanPaiGa.SetActive(true);
			}
			
			// This is set every frame in this phase, which ends the slow motion.
			Time.timeScale = 1;
		}
		
	}
	
	
	
	
	IEnumerator LoadMenu()
	{
		if(myC_property.C_property.Level >=5 && PlayerPrefs.GetInt("GuideLv5") == 0)
		{
			Equip myEquip = new Equip();
			myEquip.InitEquip(EquipTypeEnum.Weapon,5,EquipQualityEnum.White);
			myKnapsack.AddEquip(myEquip);
		}
		// WaitForSeconds uses scaled time, and timeScale is already 1 when this runs from Update.
		yield return new WaitForSeconds(1.2f);
		LoadingStr.LoadingName = "GamePrepare";
		Application.LoadLevel("Loading");
	}
	
	
	
	public void PassLevel()
	{
		Debug.Log("Win");
		// The saved values are read once, so every check below compares against progress as it
		// stood before this win.
		int passBig = PlayerPrefs.GetInt("PassBigLevel",1);
		int passLittle = PlayerPrefs.GetInt("PassLittleLevel",0);
		
		// Reaching a new big level stores both indices of the level just cleared.
		if(myScreenData.atBigLevelIndex > passBig)
		{
			PlayerPrefs.SetInt("PassBigLevel",myScreenData.atBigLevelIndex);
			PlayerPrefs.SetInt("PassLittleLevel",myScreenData.atLittleLevelIndex);
		}
		
		if(myScreenData.atBigLevelIndex == passBig && myScreenData.atLittleLevelIndex > passLittle)
		{
			PlayerPrefs.SetInt("PassLittleLevel",myScreenData.atLittleLevelIndex);
		}
		
		// Clearing the last little level of the frontier big level unlocks the next one. With
		// passBig 2, nine little levels and MaxPassBigLevelSize 7, clearing 2-9 stores 3 and 0.
		// The last big level never advances past itself.
		if(myScreenData.atBigLevelIndex == passBig && myScreenData.atLittleLevelIndex == myScreenData.RetuenLittleSize(passBig) && myScreenData.atBigLevelIndex != myScreenData.MaxPassBigLevelSize)//表示当前正在游玩大关卡 且小关已通过
		{
			
			PlayerPrefs.SetInt("PassBigLevel",myScreenData.atBigLevelIndex+1);
			PlayerPrefs.SetInt("PassLittleLevel",0);
			
		}
		
		
		// Arms the Update sequence: slow motion, then the delay, then the card panel.
		isFanPai = true;
		atSlowSpeedTimeS = SlowSpeedTimeS;
		atFanPaiDelayTime = FanPaiDelayTime;
		StartCoroutine(waitAds());
	}
	IEnumerator waitAds()
	{
		yield return new WaitForSeconds(0.2f);
		UnityAdsControll.Instance.ShowAdFull();
	}
	//普通次数抽取的按钮调用
	public void Common1()
	{
		
		FanPanCommonIndex = 0;
		FanPaiCommon();
	}
	public void Common2()
	{
		FanPanCommonIndex = 1;
		FanPaiCommon();
	}
	public void Common3()
	{
		FanPanCommonIndex = 2;
		FanPaiCommon();
	}
	public void Common4()
	{
		FanPanCommonIndex = 3;
		FanPaiCommon();
	}
	//高级抽取的按钮调用
	public void Advanced1()
	{
		FanPanAdvancedIndex = 0;
		FanPaiAdvanced();
	}
	public void Advanced2()
	{
		FanPanAdvancedIndex = 1;
		FanPaiAdvanced();
	}
	public void Advanced3()
	{
		FanPanAdvancedIndex = 2;
		FanPaiAdvanced();
	}
	public void Advanced4()
	{
		FanPanAdvancedIndex = 3;
		FanPaiAdvanced();
	}
	private void FanPaiCommon()
	{
		isCommonFanPai = true;
		BoxCollideShadeCommon.SetActive(true);
		int a = 0;
		// Random.Range with int bounds excludes the max, so a runs from 1 to 49. Values 1-30 (30
		// of 49) give gold and the rest give equipment. Below level 8, a is forced to 20, so only
		// gold drops.
		a = Random.Range(1,50);
		Debug.Log("Pain");
		if(myC_property.C_property.Level < 8)
		{
			a = 20;
		}
		
		
		if(a >=1 && a <=30)
		{
			// Example at level 10: the gold reward ranges from 1000 to 1399.
			int goldAdd = Random.Range(myC_property.C_property.Level*80+200,myC_property.C_property.Level*120+200);
			CommonGoodsIcon[FanPanCommonIndex].spriteName = "Gold";
			//金币显示
			CommonGoodsName[FanPanCommonIndex].text = "Gold " + goldAdd;
			myC_property.AddGold(goldAdd);
			
		}
		else
		{
			Equip myEquip = new Equip();
			
			// Indices 0..count-1 are cast to the enum, which assumes EquipTypeEnum values are
			// contiguous from 0.
			EquipTypeEnum EquipType = (EquipTypeEnum) Random.Range(0,System.Enum.GetValues(typeof(EquipTypeEnum)).Length);
			
			// Rounds the level down to a multiple of 5, so 13 becomes 10.
			int theEquipLevel = myC_property.C_property.Level - (myC_property.C_property.Level %5);
			
			EquipQualityEnum theEquipQuality = EquipQualityEnum.White;
			
			Color nameColor = Color.white;
			
			// Quality roll: 1-25 gives white, 26-47 blue, and 48-49 purple.
			a = Random.Range(1,50);
			if(a>=1 && a<= 25)
			theEquipQuality = EquipQualityEnum.White;
			else if(a>=26 && a<= 47)
			theEquipQuality = EquipQualityEnum.Blue;
			else
			theEquipQuality = EquipQualityEnum.PurPle;
			
			myEquip.InitEquip(EquipType,theEquipLevel,theEquipQuality);
			
			switch(myEquip.EquipQuality)
			{
				case EquipQualityEnum.White:
					nameColor = new Color(1,1,1);
					break;
				case EquipQualityEnum.Blue:
					nameColor = new Color(0.19f,0.39f,1);
					break;
				case EquipQualityEnum.PurPle:
					nameColor = new Color(0.58f,0.24f,1);
					break;
			}
			
			CommonGoodsIcon[FanPanCommonIndex].spriteName = myEquip.EquipSpriteIconName;
			CommonGoodsName[FanPanCommonIndex].text = ConvertNameItem.Instance.ConverAll(myEquip.EquipName);
			CommonGoodsName[FanPanCommonIndex].color = nameColor;
			
			Debug.Log(myEquip.EquipName + " Name Item");
			Debug.Log(myEquip.EquipSpriteIconName + " Name Icon");
			
			myKnapsack.AddEquip(myEquip);
		}
	}
	private void FanPaiAdvanced()
	{
		int costGold = myC_property.C_property.Level*150+200;
		// Without enough gold the method returns with nothing charged, drawn or shown.
		if(myC_property.Gold < costGold)
		{	
			return;
		}
		myC_property.ReduceGold(costGold);
		
		BoxCollideShadeAdvanced.SetActive(true);
		int a = 0;
		a = Random.Range(1,50);
		if(myC_property.C_property.Level < 8)
		{
			a =20;
		}
		
		// Advanced draws give gold on 1-20 (20 of 49) and equipment otherwise, with the same
		// gold-only rule below level 8.
		if(a >=1 && a <=20)
		{
			int goldAdd = Random.Range(myC_property.C_property.Level*100+200,myC_property.C_property.Level*150+200);
			AdvancedGoodsIcon[FanPanAdvancedIndex].spriteName = "Gold";
			AdvancedGoodsName[FanPanAdvancedIndex].text = "Gold: " + goldAdd;
			myC_property.AddGold(goldAdd);
			
		}
		else
		{
			Equip myEquip = new Equip();
			
			EquipTypeEnum EquipType = (EquipTypeEnum) Random.Range(0,System.Enum.GetValues(typeof(EquipTypeEnum)).Length);
			
			int theEquipLevel = myC_property.C_property.Level - myC_property.C_property.Level % 5;
			
			EquipQualityEnum theEquipQuality = EquipQualityEnum.White;
			
			Color nameColor = Color.white;
			a = Random.Range(1,50);
			// Quality roll: 1-20 gives white, 21-43 blue, and 44-49 purple, which favours better
			// quality more than the common draw.
			if(a>=1 && a<= 20)
			theEquipQuality = EquipQualityEnum.White;
			else if(a>=21 && a<= 43)
			theEquipQuality = EquipQualityEnum.Blue;
			else
			theEquipQuality = EquipQualityEnum.PurPle;
			
			myEquip.InitEquip(EquipType,theEquipLevel,theEquipQuality);
			
			switch(myEquip.EquipQuality)
			{
				case EquipQualityEnum.White:
					nameColor = new Color(1,1,1);
					break;
				case EquipQualityEnum.Blue:
					nameColor = new Color(0.19f,0.39f,1);
					break;
				case EquipQualityEnum.PurPle:
					nameColor = new Color(0.58f,0.24f,1);
					break;
			}
			
			AdvancedGoodsIcon[FanPanAdvancedIndex].spriteName = myEquip.EquipSpriteIconName;
			AdvancedGoodsName[FanPanAdvancedIndex].text = ConvertNameItem.Instance.ConverAll(myEquip.EquipName);
			AdvancedGoodsName[FanPanAdvancedIndex].color = nameColor;
			
			myKnapsack.AddEquip(myEquip);
		}
	}
	
	IEnumerator WaitSetActive(float waitTime, GameObject ga, bool state)
	{
		yield return new WaitForSeconds(waitTime);
		ga.SetActive(state);
	}
}
