/*
 * Builds the knapsack UI in Start. It refreshes per-PropEnum counts and creates one Goods_X copy
 * per stored item under the grid for its equip type. Any item marked fitted is equipped again
 * through EquipFitOutUI. Start also saves a PlayerPrefs flag, and CreateKnapsackEquipItem adds
 * later items one at a time.
 */
using UnityEngine;
using System.Collections.Generic;

public class KnapsackGoodsCreate : MonoBehaviour {

    public GameObject Goods_X;
	
	public GameObject WeaponGrid;
	public GameObject JacketGrid;
	public GameObject PantsGrid;
	public GameObject ShoesGrid;
	public GameObject WristbandGrid;
	public GameObject NecklaceGrid;

	/// <summary>
	/// Indexed by (int)PropEnum; each label shows its count, and each object is shown only while
	/// that count is positive.
	/// </summary>
	public GameObject[] PropGa=new GameObject[System.Enum.GetValues(typeof(PropEnum)).Length];
	public UILabel[] PropLa=new UILabel[System.Enum.GetValues(typeof(PropEnum)).Length];
	
	private EquipFitOutUI myFitOutUI;
	private CharacterKnapsack myKnapsack;

    // Use this for initialization
    void Start()
    {
        myKnapsack = GameObject.Find("_InitCharacter").GetComponent<CharacterKnapsack>();
        myFitOutUI = GameObject.Find("ControlScript").GetComponent<EquipFitOutUI>();
        UpdatePropUI();
        UpdateKnapsackEquipUI();
        // Writes the flag as 1 every time this starts and saves it at once.
        PlayerPrefs.SetInt("SaveFirstTimeIngame", 1);
		PlayerPrefs.Save();
	}

	//创建背包中装备
	public GameObject CreateKnapsackEquipItem(Equip myEquip){
		// The copy takes the grid's local scale, and Reposition lays the grid out again so the new
		// item gets a cell. The copy is returned so callers can use its Equip.
		GameObject parent = EquipparentGrid (myEquip.EquipType);
		GameObject go = Instantiate(Goods_X,Vector3.zero,Quaternion.identity)as GameObject;
		go.GetComponent<Equip> ().AssignEquip (myEquip);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = parent.transform.localScale;
		parent.GetComponent<UIGrid> ().Reposition ();
		return go;
	}

	//背包中装备重新排列
	public void RepositionAnyGoods(){
		WeaponGrid.GetComponent<UIGrid> ().Reposition ();
		JacketGrid.GetComponent<UIGrid> ().Reposition ();
		PantsGrid.GetComponent<UIGrid> ().Reposition ();
		ShoesGrid.GetComponent<UIGrid> ().Reposition ();
		WristbandGrid.GetComponent<UIGrid> ().Reposition ();
		NecklaceGrid.GetComponent<UIGrid> ().Reposition ();
	}

	//判断属于那个背包
	GameObject EquipparentGrid(EquipTypeEnum myType){
		switch(myType){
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
			return null;
		}
	}

    //更新背包道具UI
    public void UpdatePropUI()
    {
        // Casting i to PropEnum and using it as an index assumes the enum values run 0 to n-1.
        for (int i = 0; i < System.Enum.GetValues(typeof(PropEnum)).Length; i++)
        {
            int a = myKnapsack.GetPropValue((PropEnum)i);
            PropLa[i].text = a.ToString();
            if (a <= 0)
            {
                PropGa[i].SetActive(false);
            } else
            {
                PropGa[i].SetActive(true);
            }
        }
    }

    //更新背包中可装备的装备UI
    void UpdateKnapsackEquipUI()
    {
        for (int i=0;i<System.Enum.GetValues(typeof(EquipTypeEnum)).Length;i++)
        {
			List<Equip> myeqipList=myKnapsack.GetEquipList((EquipTypeEnum)i);
			for (int j=0;j<myeqipList.Count;j++)
            {
				GameObject go= CreateKnapsackEquipItem(myeqipList[j]);
				// Passes the new grid object's Equip, not the stored one, so EquipFitOut finds the
				// FixOut child and sets flags on the object shown in the grid.
				if (myeqipList[j].IsFitOut)
                {
					myFitOutUI.EquipFitOut (go.GetComponent<Equip>());
                }
            }
        }
    }

}
