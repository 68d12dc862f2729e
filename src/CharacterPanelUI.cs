/*
 * Fills the character panel from the CharacterProperty on the _InitCharacter object, which Start
 * finds once before the first fill. UpdatePropertyUI rewrites every label from the current values
 * and can be called again after stats change. Base stats use default number text. Secondary stats
 * go through TransitionStr: those that PropertyIsFloat accepts are shown as two-decimal
 * percentages, and the rest as whole numbers.
 */
using UnityEngine;
/// <summary>
/// 角色面板
/// </summary>
public class CharacterPanelUI : MonoBehaviour 
{
	//图片标志
	public UISprite CharacterLogo;
	//角色类型和等级
	public UILabel CharacterTypeAndLevelLabel;
	//HP
	public UILabel HPLabel;
	//MP
	public UILabel MPLabel;
	//EXP
	public UILabel EXPLabel;
	//EXP滚动条
	public UIProgressBar  ExpBar;
	
	//力量
	public UILabel MightLabel;
	//智慧
	public UILabel WitLabel;
	//敏捷
	public UILabel NimblenessLabel;
	//体质
	public UILabel ConsituionLabel;
	//意志力
	public UILabel WillpowerLabel;
	
    //爆率
	public UILabel BJLabel;
	//暴率
	public UILabel HBLabel;	
	//魔中
	public UILabel MZLabel;
	//格挡率
	public UILabel GJLLabel;
	//防御率
	public UILabel FYLLabel;
	//物攻减少
	public UILabel PTGJSDLabel;
	//移动减少
	public UILabel YDSDLabel;
	//生命恢复
	public UILabel HPHFSDLabel;
	//魔法回复
	public UILabel MPHFSDLabel;
	CharacterProperty myProperty;	//角色的属性

	
	// Use this for initialization
	void Start () 
	{
		myProperty = GameObject.Find ("_InitCharacter").GetComponent<CharacterProperty>();
		UpdatePropertyUI();
	}
	/// <summary>
	/// 更新属性面板
	/// </summary>
	public  void UpdatePropertyUI()
	{
		string characterType = string.Empty;
		// A character type outside these four leaves the type in the label empty and the logo unchanged.
		switch (myProperty.CharacterType) 
		{
		// Both male types use CharacterLogo1 and both female types use CharacterLogo2.
		case AtCharacterTypeEnum.MJK_Man: 
			characterType = "Chibi Knight";
			CharacterLogo.spriteName = "CharacterLogo1";
			break;
		case AtCharacterTypeEnum.MJK_Woman: 
			characterType = "Chibi Assassin";
			CharacterLogo.spriteName = "CharacterLogo2";
			break;
		
		case AtCharacterTypeEnum.SJS_Man: 
			characterType = "Dragon Knight";
			CharacterLogo.spriteName = "CharacterLogo1";
			break;
		case AtCharacterTypeEnum.SJS_Woman: 
			characterType = "Assassin";
			CharacterLogo.spriteName = "CharacterLogo2";
			break;
		}
		CharacterTypeAndLevelLabel.text = characterType + " Lv."+myProperty.C_property.Level;
		// Both sides show the maximum, so HP and MP read as full here.
		HPLabel.text = myProperty.C_property.MaxHp + "/" +myProperty.C_property.MaxHp;
		MPLabel.text = myProperty.C_property.MaxMp + "/" +myProperty.C_property.MaxMp;
		EXPLabel.text = myProperty.C_property.CurExp + "/" +myProperty.C_property.MaxExp;
		// Fraction of the current level's experience. For example, 30 of 120 gives 0.25.
		ExpBar.value = (float)myProperty.C_property.CurExp/(float)myProperty.C_property.MaxExp;
		
		MightLabel.text = myProperty.C_property.GetBasePropertyValue(BasePropertyEnum.Might).ToString();
		WitLabel.text = myProperty.C_property.GetBasePropertyValue(BasePropertyEnum.Wit).ToString();
		NimblenessLabel.text = myProperty.C_property.GetBasePropertyValue(BasePropertyEnum.Nimbleness).ToString();
		ConsituionLabel.text = myProperty.C_property.GetBasePropertyValue(BasePropertyEnum.Consituion).ToString();
		WillpowerLabel.text = myProperty.C_property.GetBasePropertyValue(BasePropertyEnum.Willpower).ToString();
		BJLabel.text = TransitionStr(SecondPropertyEnum.BJ.ToString(),myProperty.C_property.GetSecondPropertyValue(SecondPropertyEnum.BJ));
		HBLabel.text = TransitionStr(SecondPropertyEnum.HB.ToString(),myProperty.C_property.GetSecondPropertyValue(SecondPropertyEnum.HB));
		MZLabel.text = TransitionStr(SecondPropertyEnum.MZ.ToString(),myProperty.C_property.GetSecondPropertyValue(SecondPropertyEnum.MZ));
		GJLLabel.text = TransitionStr(SecondPropertyEnum.GJL.ToString(),myProperty.C_property.GetSecondPropertyValue(SecondPropertyEnum.GJL));
		FYLLabel.text = TransitionStr(SecondPropertyEnum.FYL.ToString(),myProperty.C_property.GetSecondPropertyValue(SecondPropertyEnum.FYL));
		PTGJSDLabel.text = TransitionStr(SecondPropertyEnum.PTGJSD.ToString(),myProperty.C_property.GetSecondPropertyValue(SecondPropertyEnum.PTGJSD));
		YDSDLabel.text = TransitionStr(SecondPropertyEnum.YDSD.ToString(),myProperty.C_property.GetSecondPropertyValue(SecondPropertyEnum.YDSD));
		// HP and MP regeneration are not in PropertyIsFloat, so they show as whole numbers with a
		// per-minute suffix.
		HPHFSDLabel.text = TransitionStr(SecondPropertyEnum.HPHFSD.ToString(),myProperty.C_property.GetSecondPropertyValue(SecondPropertyEnum.HPHFSD)) + " / Min";
		MPHFSDLabel.text = TransitionStr(SecondPropertyEnum.MPHFSD.ToString(),myProperty.C_property.GetSecondPropertyValue(SecondPropertyEnum.MPHFSD)) + " / Min";
	}
	
	
	/// <summary>
	/// 把ValueStr换成百分比(如果是浮点)
	/// </summary>
	/// <returns>The transition string.</returns>
	/// <param name="P_name">P_name.</param>
	private string TransitionStr(string P_name,float ValueStr)
	{
		// P_name is a SecondPropertyEnum name as text. For example, BJ at 0.1234 becomes "12.34%",
		// and GJL at 15.6 becomes "16" because f0 rounds.
		string stringValue = string.Empty;
		bool isf = PropertyIsFloat(P_name.ToString());    
		ValueStr = ValueStr * (isf?100: 1);
		stringValue += ValueStr.ToString (isf ? "f2" : "f0");
		if (isf)
		{
			stringValue += "%";
		}
		return stringValue;
	}
	
	//判断该属性是否为浮点
	public bool PropertyIsFloat(string P_name)
	{
		// Matches by enum name text. Only BJ, HB, MZ, PTGJSD and YDSD are percentages, so a new
		// percentage stat must be added here to get the % form.
		if(
			P_name == SecondPropertyEnum.BJ.ToString()||
			P_name == SecondPropertyEnum.HB.ToString()||
			P_name == SecondPropertyEnum.MZ.ToString()||
			P_name == SecondPropertyEnum.PTGJSD.ToString()||
			P_name == SecondPropertyEnum.YDSD.ToString()
			)
		{
			return true;
		}
		return false;
	}
	
}
