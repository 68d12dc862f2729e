/*
 * Drives a stacked boss health bar in which HP is split into equal bars of OneInBarHPQuantity
 * each. InitBoosBar sets the per-bar size and syncs both bars. UpdateBossBar sets the front bar's
 * fill and whole-bar count from the current HP. Update animates a lagging back bar that drains
 * toward the front one, refilling and counting down one whole bar at a time. Colours come from
 * BarColorList indexed by the bar counts, and draw depths change while the back bar is behind by a
 * whole bar.
 */
using UnityEngine;
/// <summary>
/// BOSS生命条控制
/// </summary>
public class BossHPBarControl : MonoBehaviour 
{
	//生命条后面减少的速度
	public float BarBackReduceSpeed = 0.1f;
    public GameObject ShowGa;
	//BOSS生命条所有颜色
	public Color[] BarColorList;
	//BOSS生命条
	public UIProgressBar HPBar;
	//BOSS生命条背面
	public UIProgressBar HPBarBack;
	//滞后生命条
	public UIProgressBar HPBarBackShade;
	//BOSS生命条后面的后面
	public UISprite HPBackSprite;
	//BOSS生命条后面的后面的阴影
	public UISprite HPBackSpriteShade;
	//BOSS生命条底条值（相当于有多少个生命条）
	public UILabel HPLabel;
	public UILabel BossName;//BOSS名字
	
	//一条的最大血量
	public int OneInBarHPQuantity;
	//正在使用的生命条颜色
	private int atHPColorIndex;
	//正在使用的生命条背面颜色
	private int atBackHPColorIndex;
	//正在使用的生命条后面的颜色
	private int atSpriteHPColorIndex;
	//对外属性
	
	//实际使用的血量
	public int atHPQuantity = 0;
	//实际使用的背面血量
	public int atBackHPQuantity = 0;
	
	//正在使用的生命条
	public int AtHpColorIndex
	{
		get{return atHPColorIndex;}
		// Wraps any index into BarColorList, so the list must not be empty. With 4 colours, 5
		// becomes 1 and any negative value becomes 3.
		set
		{
			if(value < 0)
			{
				value = BarColorList.Length - 1;
			}
			value = value % BarColorList.Length; 
			atHPColorIndex = value;
		}
	}
	//正在使用的生命条背面颜色
	public int AtBackHpColorIndex
	{
		get{ return atBackHPColorIndex;}
		set
		{
			if(value < 0)
			{
				value = BarColorList.Length - 1;
			}
			value = value % BarColorList.Length; 
			atBackHPColorIndex = value;
		}
	}
	//正在使用的生命条后面的颜色
	public int AtSpriteHPColorIndex
	{
		get{return atSpriteHPColorIndex;}
		set
		{
			if(value < 0)
			{
				value = BarColorList.Length - 1;
			}
			value = value % BarColorList.Length; 
			atSpriteHPColorIndex = value;
		}
	}
	void Start () 
	{
		ShowGa.SetActive(false);
	}
	
	
	void Update () 
	{
		//滞后血量只比背后低1，或相等
		HPBarBackShade.value = HPBarBack.value;
		//对颜色进行设置
		AtHpColorIndex = this.atHPQuantity;
		AtBackHpColorIndex = this.atBackHPQuantity;
		// The sprite behind the back bar shows the next lower colour. When the back count is 0, -1
		// wraps to the last colour.
		AtSpriteHPColorIndex = AtBackHpColorIndex-1;
		//主血量和背景血量有差距 才运行
		if(HPBar.value < HPBarBack.value || atBackHPQuantity > atHPQuantity)
		{
			//血条后消退
           HPBarBack.value -= Time.deltaTime * BarBackReduceSpeed;
			// Refills only while more whole bars remain behind the front. The 0.01 threshold
			// refills the bar as soon as it is nearly empty, rather than waiting for it to reach
			// exactly 0.
			if(HPBarBack.value <0.01f && atBackHPQuantity!=0 && atBackHPQuantity > atHPQuantity)
			{
				//重新灌满血
				HPBarBack.value = 1;
				atBackHPQuantity--;
			}
		}
		
		
		///显示颜色
		HPBar.foregroundWidget.color = BarColorList[AtHpColorIndex];
		HPBarBack.foregroundWidget.color = BarColorList[AtBackHpColorIndex];
		HPBackSprite.color = BarColorList[AtSpriteHPColorIndex];
		
		//设置层级
		HPBarBack.foregroundWidget.depth = atBackHPQuantity > atHPQuantity? 3+4:3;
		HPBarBackShade.foregroundWidget.depth = atBackHPQuantity > atHPQuantity? 4+4:4;
		HPBackSprite.depth = atBackHPQuantity > atHPQuantity? 1+4:1;
		HPBackSpriteShade.depth = atBackHPQuantity > atHPQuantity? 2+4:2;
		
		
		//血量归0时 后板透明
		if(atBackHPQuantity == 0)
		{
			HPBackSprite.color = new Color(0,0,0,0);
		}
		//给生命条后加一个黑色阴影
		HPBackSpriteShade.color = Mathf.Abs(atHPQuantity - atBackHPQuantity) > 1?  new Color(0,0,0,0.8f):new Color(0,0,0,0);
		//显示血量条数
		HPLabel.text = "X" + atBackHPQuantity;
		//根据情况修改生命条后消退的速度
		int nwgap = Mathf.Abs(atHPQuantity - atBackHPQuantity);
		// Later checks override earlier ones, so the drain speed follows the bar gap. A gap of 0
		// gives 0.1 per second, 1-4 gives 1, 5-9 gives 1.5, 10-14 gives 2, 15-19 gives 3, and 20
		// or more gives 4.
		if(nwgap == 0)
		{
			BarBackReduceSpeed = 0.1f;
		}
		// && binds tighter than ||, so a zero gap also gets speed 1 once the front bar is empty.
		if(nwgap >= 1 || nwgap == 0 && HPBar.value == 0)
		{
			BarBackReduceSpeed = 1f;
		}
		if(nwgap >= 5)
		{
			BarBackReduceSpeed = 1.5f;
		}
		if(nwgap >= 10)
		{
			BarBackReduceSpeed = 2;
		}
		if(nwgap >= 15)
		{
			BarBackReduceSpeed = 3;
		}
		if(nwgap >= 20)
		{
			BarBackReduceSpeed = 4;
		}
		// Foregrounds are hidden only at exactly 0, so even a tiny fill still draws.
		HPBar.foregroundWidget.gameObject.SetActive(HPBar.value == 0? false:true);
		HPBarBack.foregroundWidget.gameObject.SetActive(HPBarBack.value == 0? false:true);
		HPBarBackShade.foregroundWidget.gameObject.SetActive(HPBarBackShade.value == 0? false:true);
	}
	/* <summary>
	 * 更新血量显示
	 * </summary>
	 * <param name="CurHP"> 当前血量 </param>
	 * <param name="maxHP"> 最大血量 </param>*/
	public void UpdateBossBar(int curHP,int maxHP)
	{
		// Shows only the remainder within the current bar. With 5700 per bar, curHP 12000 gives 2
		// whole bars and 600/5700 ≈ 0.105 fill. The back bar is left for Update to drain toward
		// this.
		HPBar.value = (float)(curHP%OneInBarHPQuantity)/(float)OneInBarHPQuantity;
		atHPQuantity = curHP/OneInBarHPQuantity;
	}
	
	/*<summary>
	 * BOSS血条初始化
	 * </summary>
	 * <parma name = "curHP" > 当前血量</parma>
	 * <parma name = "maxHP" > 最大血量</parma>
	 * <parma name = "bossName" > BOSS名字</parma>
	 * <parma name = "level" > BOSS等级</parma>*/
	public void InitBoosBar(int curHP,int maxHP,string bossName,int level)
	{
		// The label shows only the level.
		BossName.text = "Boss：LV."+level;
		switch (level)
		{
			case 1:
				OneInBarHPQuantity = 500;
				break;
			case 2:
				OneInBarHPQuantity = 800;
				break;
			default:
				OneInBarHPQuantity = 5000;
				break;
		}
		// Replaces the value from the switch when it is above 0. For example, maxHP 10000 at level 2
		// gives 10000 / 2 * 1.2 - 300 = 5700.
		int layerHP = (int)((float)maxHP/(float)level * 1.2f) - 300;
		// For maxHP 500 at level 3 the formula gives 200 - 300 = -100, so the switch's 5000 stays.
		if (layerHP > 0) OneInBarHPQuantity = layerHP;
		//显示总量
		HPLabel.text = "X"+ curHP/OneInBarHPQuantity;
		//显示当前血量
		HPBar.value = (float)(curHP%OneInBarHPQuantity)/(float)OneInBarHPQuantity;
		// Back bar and back count start equal to the front, so nothing drains right after setup.
		HPBarBack.value = HPBar.value; 
		atHPQuantity = curHP/OneInBarHPQuantity;
		atBackHPQuantity = atHPQuantity;
		// Reveals the bar that Start hid.
		ShowGa.gameObject.SetActive(true);
	}
}
