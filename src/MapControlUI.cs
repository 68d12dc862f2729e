/*
 * Drives the level-select screen. On start it reads saved progress (PassBigLevel and
 * PassLittleLevel) from PlayerPrefs and uncovers the big levels that have been reached. A
 * big-level button then fills the little-level grid through SelectLevel, and a little-level button
 * opens the popup filled by UpdateLoadLevelWindowUI. atOnClickBigLevelIndex and
 * atOnClickLittleLevelIndex hold the 1-based choice shared by these steps, and myRank keeps the
 * difficulty across popups. LoadLevel charges tickets for the SenYu rank, passes the choice to
 * ScreenDataControl and starts the game screen, using components that Start finds on
 * "_InitCharacter".
 */
using UnityEngine;

public class MapControlUI : MonoBehaviour
{
	public GameObject LevelBack1;
	public GameObject LevelBack2;
	//序章
	public GameObject LoadLevelWindow;
	/// <summary>
	/// MapForms[i] covers big level i+1, and hiding it exposes that level.
	/// </summary>
	public GameObject[] MapForms;
	//地图选项
	public GameObject[] CombatIconOn;
	public UILabel[] CombatNewLabel;
	public GameObject[] CombatIconOff;
	public GameObject[] CombatIconBack;
	public UILabel WindowLoadLevelLab;
	public UILabel WindowUnlockLevelLab;
	public UILabel WindowModelLab;
	//悬浮窗信息
	public GameObject WindowFightGa;
	public GameObject WindowLevelChaGa;
	
	public GameObject SenYuExplainGa;

	public WarningWindowUI WarningWindow;	
	
	
	//悬浮窗提示
	
	private int PassBigLevel;
	
	private int PassLittleLevel;
	
	private ScreenRankEnum myRank;
	
	/// <summary>
	/// These are 1-based indices set by the button handlers below and passed unchanged to
	/// ScreenDataControl.
	/// </summary>
	private int atOnClickBigLevelIndex;
	private int atOnClickLittleLevelIndex;
	
	private ScreenDataControl myScreenData;
	private CharacterProperty myC_property;
	private CharacterKnapsack myKnapsack;
	
	void Start ()
	{
		myScreenData = GameObject.Find("_InitCharacter").GetComponent<ScreenDataControl>();
		myC_property = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>();
		myKnapsack = GameObject.Find("_InitCharacter").GetComponent<CharacterKnapsack>();
		
		OnClickCombatIcon();
	}
	//初始化载入地图
	public void OnClickCombatIcon()
	{
		LevelBack1.SetActive(true);
		LevelBack2.SetActive(false);
		LoadLevelWindow.SetActive(false);
		
		// With these defaults, a new save has big level 1 reached and no little level cleared.
		PassBigLevel = PlayerPrefs.GetInt("PassBigLevel",1);
		
		PassLittleLevel = PlayerPrefs.GetInt("PassLittleLevel",0);
		
		//根据目前已通过关卡数，更新选项是否有效并点亮
		for(int i=0; i<PassBigLevel; i++)
		{
			if(myC_property.C_property.Level >= myScreenData.RetuenLevelUnlockLevel(i+1,1))
			{
				MapForms[i].SetActive(false);
			}
		}
		
	}
	
	public void OnClickBigLevelA()
	{
		atOnClickBigLevelIndex = 1;
		SelectLevel();
	}
	public void OnClickBigLevelB()
	{
		atOnClickBigLevelIndex = 2;
		SelectLevel();
		Debug.Log("An :vB");
	}	
	public void OnClickBigLevelC()
	{
		atOnClickBigLevelIndex = 3;
		SelectLevel();
	}	
	public void OnClickBigLevelD()
	{
		atOnClickBigLevelIndex = 4;
		SelectLevel();
	}	
	public void OnClickBigLevelE()
	{
		atOnClickBigLevelIndex = 5;
		SelectLevel();
	}	
	public void OnClickBigLevelF()
	{
		atOnClickBigLevelIndex = 6;
		SelectLevel();
	}	
	public void OnClickBigLevelG()
	{
		atOnClickBigLevelIndex = 7;
		SelectLevel();
	}//////////////////////////////////////

	//关卡选择器
	
	public void OnClickLittleLevelA()
	{
		atOnClickLittleLevelIndex = 1;
		LoadLevelWindowPopup();
	}
	public void OnClickLittleLevelB()
	{
		atOnClickLittleLevelIndex = 2;
		LoadLevelWindowPopup();
	}	
	public void OnClickLittleLevelC()
	{
		atOnClickLittleLevelIndex = 3;
		LoadLevelWindowPopup();
	}	
	public void OnClickLittleLevelD()
	{
		atOnClickLittleLevelIndex = 4;
		LoadLevelWindowPopup();
	}
	public void OnClickLittleLevelE()
	{
		atOnClickLittleLevelIndex = 5;
		LoadLevelWindowPopup();
	}
	public void OnClickLittleLevelF()
	{
		atOnClickLittleLevelIndex = 6;
		LoadLevelWindowPopup();
	}	
	public void OnClickLittleLevelG()
	{
		atOnClickLittleLevelIndex = 7;
		LoadLevelWindowPopup();
	}	
	public void OnClickLittleLevelH()
	{
		atOnClickLittleLevelIndex = 8;
		LoadLevelWindowPopup();
	}	
	public void OnClickLittleLevelI()
	{
		atOnClickLittleLevelIndex = 9;
		LoadLevelWindowPopup();
	}	
	
	//////////////////////////////////////////
	//悬浮窗关卡难度选择
	public void UpRankLevel()
	{
		// This relies on ScreenRankEnum running in order from Common up to SenYu. The clamp holds
		// repeated clicks at the top end.
		myRank += 1;
		 if(myRank > ScreenRankEnum.SenYu)
		 myRank = ScreenRankEnum.SenYu;
		 UpdateLoadLevelWindowUI();
	}
	//////////////////////////////////////
	public void DownRankLevel()
	{
		// This clamps at Common, mirroring UpRankLevel. The chosen rank is not reset between
		// popups.
		myRank -= 1;
		if(myRank < ScreenRankEnum.Common)
		myRank = ScreenRankEnum.Common;
		UpdateLoadLevelWindowUI();
	}
	private void SelectLevel()
	{
		LevelBack1.SetActive(false);
		LevelBack2.SetActive(true);
		
		int LittleLevelMaxIndex = myScreenData.RetuenLittleSize(atOnClickBigLevelIndex);
		//将含有的小地图的数量传递到 且赋值
		
		for(int i=0; i < CombatIconBack.Length; i++)
		{
			CombatIconOn[i].SetActive(false);
			CombatIconOff[i].SetActive(false);
			CombatIconBack[i].SetActive(false);
		}//所有信息清空
		
		//根据 小地图数量 判读是否能激活
		if(atOnClickBigLevelIndex == PassBigLevel)//假设通过的为最新的图
		{
			for(int i=0; i< LittleLevelMaxIndex; i++)
			{
				// The loop stops at ScreenDataControl's MaxPassLittleLevel even if the big level
				// holds more little levels.
				if(i == myScreenData.MaxPassLittleLevel)
					break;
				
				// Index i is lit when i <= PassLittleLevel and the level requirement is met. For
				// example, PassLittleLevel 2 lights indices 0, 1 and 2 and greys out the rest.
				if(i < PassLittleLevel+1 && myC_property.C_property.Level >= myScreenData.RetuenLevelUnlockLevel(atOnClickBigLevelIndex,i+1))
				{
					CombatIconOn[i].SetActive(true);
					CombatNewLabel[i].text = string.Empty;
					
					// The first uncleared slot (index PassLittleLevel, so level 1-3 when
					// PassLittleLevel is 2) gets the "New level" label and a cyan tint.
					if(i >= PassLittleLevel && PassBigLevel == atOnClickBigLevelIndex)//当该关卡为最新关卡
					{
					CombatNewLabel[i].text = "New level";
					CombatIconOn[i].GetComponent<UISprite>().color = new Color(0.3f,1f,1f);
					CombatIconOn[i].GetComponent<UIButton>().defaultColor = new Color(0.3f,1f,1f);
					}
				}
				else
					CombatIconOff[i].SetActive(true);
				
				CombatIconBack[i].SetActive(true);
				//激活
			}
		
		}
		else//显示为已通过关卡，全部显示为亮的
		{
			for(int i=0; i< LittleLevelMaxIndex; i++)
			{
				if(myC_property.C_property.Level >= myScreenData.RetuenLevelUnlockLevel(atOnClickBigLevelIndex,i+1))
				{
					// Resetting to white undoes any cyan tint the frontier branch may have left on
					// these reused icon objects.
					CombatNewLabel[i].text = string.Empty;
					CombatIconOn[i].GetComponent<UISprite>().color = new Color(1f,1f,1f);
					CombatIconOn[i].GetComponent<UIButton>().defaultColor = new Color(1f,1f,1f);
					CombatIconOn[i].SetActive(true);
				}	
				else
					CombatIconOff[i].SetActive(true);
				
				CombatIconBack[i].SetActive(true);
			}
		}
	}
	private void UpdateLoadLevelWindowUI()
	{
		WindowLoadLevelLab.text = atOnClickBigLevelIndex.ToString() + "-" + atOnClickLittleLevelIndex.ToString();
		WindowUnlockLevelLab.text = "Unlock Level: " + myScreenData.RetuenLevelUnlockLevel(atOnClickBigLevelIndex,atOnClickLittleLevelIndex);
		
		switch(myRank)
		{
			case ScreenRankEnum.Common:
				WindowModelLab.text = "Easy";
				break;
			case ScreenRankEnum.KuJing:
				WindowModelLab.text = "Normal";
				break;
			case ScreenRankEnum.TianJiang:
				WindowModelLab.text = "Hard";
				break;
			case ScreenRankEnum.SenYu:
				WindowModelLab.text = "Hell";
				break;			
		}	
		
		if(myRank == ScreenRankEnum.SenYu)	
		{SenYuExplainGa.SetActive(true);}
		else
		{SenYuExplainGa.SetActive(false);}
		
		
		// The fight button needs both the level requirement and an icon lit by SelectLevel. A
		// little level past the progress frontier therefore stays unplayable even at a high
		// character level.
		if(myC_property.C_property.Level >= myScreenData.RetuenLevelUnlockLevel(atOnClickBigLevelIndex,atOnClickLittleLevelIndex) 
			&& CombatIconOn[atOnClickLittleLevelIndex-1].activeSelf)
		{
			WindowFightGa.SetActive(true);
			
		}
		else
		{
			WindowFightGa.SetActive(false);
			
		}
		// This is shown exactly when the character level is below the unlock level, the opposite
		// of the first half of the fight-button test.
		WindowLevelChaGa.SetActive(myC_property.C_property.Level >= myScreenData.RetuenLevelUnlockLevel(atOnClickBigLevelIndex,atOnClickLittleLevelIndex)? false:true);
		
	}
	
	
	
	//悬浮窗提示开启
	
	private void LoadLevelWindowPopup()
	{
		LoadLevelWindow.SetActive(true);
		UpdateLoadLevelWindowUI();
	}
	public void LoadLevelWindowHide()
	{
		LoadLevelWindow.SetActive(false);
	}

	public void LoadLevel()
	{
        ManageSaveData.m_isfightArena = false;
		// The SenYu rank costs 5 tickets per entry. With fewer tickets, a warning is shown and the
		// method returns without loading anything.
		if(myRank == ScreenRankEnum.SenYu)
		{
			if (myKnapsack.GetPropValue(PropEnum.Ticket) < 5) 
			{
				WarningWindow.ShowWindow("Warning", "Not enough ticket！");
				return;
			}
			myKnapsack.SetProp(PropEnum.Ticket, myKnapsack.GetPropValue(PropEnum.Ticket)-5);
		}
		// Stores the chosen big level, little level and rank in ScreenDataControl before the game
		// screen is loaded.
		myScreenData.InitLevelProperty(atOnClickBigLevelIndex,atOnClickLittleLevelIndex,myRank);
		
		WindowFightGa.GetComponent<LoadScreen>().LoadGameScreen();
		
	
	}
}
