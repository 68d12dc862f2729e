/*
 * Fills the shop's six equipment grids with randomly generated items when the scene starts.
 * UpdateShop rounds the character level down to a tier, then creates 2 to 4 items for each
 * EquipTypeEnum value. Each item is a Shop_x instance given an Equip component, initialised with a
 * level and a random quality, parented into the grid for its type, and kept in m_listItem. Other
 * methods show or hide notification objects and reset the grid scrollbars.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class ShopGoodsCreate : MonoBehaviour {
	
	public GameObject Shop_x;
	
	public GameObject WeaponGrid;
	public GameObject JacketGrid;
	public GameObject PantsGrid;
	public GameObject ShoesGrid;
	public GameObject WristbandGrid;
	public GameObject NecklaceGrid;

	public UIScrollBar WeaponGridScroll;
	public UIScrollBar JacketGridScroll;
	public UIScrollBar PantsGridScroll;
	public UIScrollBar ShoesGridScroll;
	public UIScrollBar WristbandGridScroll;
	public UIScrollBar NecklaceGridScroll;
	
	public List<GameObject> m_listItem;
	
	int myLevel;
	
	
	#region ShowVideoAds
	public GameObject m_Notifications;
	
	public GameObject m_txtNovideo;
	
		private Button m_Button;
		private string gameId = "YOUR_GAME_ID";
		public string placementId = "rewardedVideo";
	

		void Start () {

			UpdateShop();
		}

		public void ShowRewardedVideo()
		{
		}
		IEnumerator waitoff()
		{
			m_txtNovideo.SetActive(true);
			yield return new WaitForSeconds(1);
			m_txtNovideo.SetActive(false);
		}
		public void ShowInfo()
		{
			m_Notifications.transform.localPosition = new Vector3(0,0,0);
			m_Notifications.SetActive(true);
			
		}
		
		public void CloseInfo()
		{
			m_Notifications.SetActive(false);
		}
		#endregion
	
	
	
	
	IEnumerator waitrefest()
	{
		yield return new WaitForSeconds(0.05f);
		// GetComponentInChildren also checks the scrollbar's own object, so each assigned
		// scrollbar is itself reset to 0.
		WeaponGridScroll.transform.GetComponentInChildren<UIScrollBar>().value = 0;
		JacketGridScroll.transform.GetComponentInChildren<UIScrollBar>().value = 0;
		PantsGridScroll.transform.GetComponentInChildren<UIScrollBar>().value = 0;
		ShoesGridScroll.transform.GetComponentInChildren<UIScrollBar>().value = 0;
		WristbandGridScroll.transform.GetComponentInChildren<UIScrollBar>().value = 0;
		NecklaceGridScroll.transform.GetComponentInChildren<UIScrollBar>().value = 0;
	}
	public void resetScrollbar()
	{
		StartCoroutine(waitrefest());
	}
	
	
	public void UpdateShop()
	{
		myLevel = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>().C_property.Level;
		
		// Level 5 and above rounds down to a multiple of 5, so 23 becomes 20. Below 5, the value 1
		// marks the starting tier.
		if(myLevel >=5)
		myLevel = myLevel - (myLevel%5);
		else 
		myLevel = 1;
		
		if(myLevel <5 && myLevel != 1)
		return;
		
		// Indices 0..count-1 are cast to the enum, so EquipTypeEnum values must be contiguous from
		// 0 and each one needs a grid in EquipparentGrid.
		for(int i=0; i < System.Enum.GetValues(typeof(EquipTypeEnum)).Length; i++)
		{
			CreateShopEquip((EquipTypeEnum)i);
		}
		
	}
	
	void CreateShopEquip(EquipTypeEnum myType)
	{
		// The integer Random.Range excludes the max, giving 2, 3 or 4 items.
		int theMaxCreateSize = Random.Range(2,5);
		for(int i=0; i< theMaxCreateSize; i++)
		{
			CreateShopEquipItem(myType);
		}
	}
	
	
	public void CreateShopEquipItem(EquipTypeEnum myType)
	{
		GameObject myParentGrid = EquipparentGrid(myType);
		GameObject item = Instantiate(Shop_x,Vector3.zero,Quaternion.identity) as GameObject;
		
		item.AddComponent<Equip>();
		
		// a runs from 1 to 99. Values 1-40 (40 of 99) give an item one tier up, so tier 20 yields
		// level 25; otherwise it yields level 20. The starting tier always yields level 5.
		int a = Random.Range(1,100);
		int theEquipLevel;
		
		if(myLevel != 1)
		{
		if(a > 0 && a <=40)
		theEquipLevel = myLevel + 5;
		else 
		theEquipLevel = myLevel;
		}
		else
		theEquipLevel = 5;
		
		// Item level is capped at 80.
		if(theEquipLevel >80)
		theEquipLevel = 80;
		
		item.GetComponent<Equip>().InitEquip(myType,theEquipLevel,RandowmEquipQuality());
		
		
		m_listItem.Add(item);
		
		item.transform.parent = myParentGrid.transform;
		
		item.transform.localPosition = Vector3.zero;
		
		item.transform.localScale = myParentGrid.transform.localScale;
		
		// Reposition lays out the newly added child within the grid.
		myParentGrid.GetComponent<UIGrid>().Reposition();
	}
	
	GameObject EquipparentGrid(EquipTypeEnum myType)
	{
		switch(myType)
		{
			case EquipTypeEnum.Weapon:
				return WeaponGrid;
			case EquipTypeEnum.Jacket:
				return JacketGrid;
			case EquipTypeEnum.Pants:
				return PantsGrid;
			case EquipTypeEnum.Shoes:
				return ShoesGrid;
			case EquipTypeEnum.Wristband:
				return WristbandGrid;
			case EquipTypeEnum.Necklace:
				return NecklaceGrid;
			default:
				// A null return here makes the parenting step in CreateShopEquipItem throw.
				return null;
		}
	}
	
	EquipQualityEnum RandowmEquipQuality()
	{
		// a runs from 1 to 10, giving white 5 in 10, blue 4 in 10, and purple 1 in 10.
		int a = Random.Range(1,11);
		if(a>=1 && a<=5)
		return EquipQualityEnum.White;
		else if(a>=6 && a<=9)
		return EquipQualityEnum.Blue;
		else 
		return 	EquipQualityEnum.PurPle;
	}
}
