/*
 * A health bar with a lagging back bar. UpdateBar sets the front bar at once, and Update drains
 * the back bar toward it each frame, so the gap shows recent damage. UpdateRota flips the fill
 * direction and the name label to match facing. InitBarName maps a fixed set of names to display
 * text and prefixes the level.
 */
using UnityEngine;

public class HPBarUI : MonoBehaviour
{
    public UIProgressBar bar;
    public UIProgressBar barBack;
    public UILabel LaName;


    /// <summary>
    /// The fraction of a full bar the back bar loses per second; at 0.1, a drop from 1.0 to 0.5
    /// takes 5 seconds to catch up.
    /// </summary>
    public float BarBackReduceSpeed = 0.1f;
    void Update()
    {
        // The back bar only moves down, so a rise in the front bar is not followed. The last step
        // can end up to one frame's amount below the front bar.
        if (this.bar.value < barBack.value)
        {
            barBack.value -= Time.deltaTime * BarBackReduceSpeed;
        }
        // A bar's foreground is hidden only when its value is exactly 0.
        bar.foregroundWidget.gameObject.SetActive(bar.value == 0 ? false : true);//如果为0则隐藏
        barBack.foregroundWidget.gameObject.SetActive(barBack.value == 0 ? false : true);
    }

    /// <summary>
    /// Only the sign of angle matters. A positive value fills left to right with the label
    /// unrotated; zero or a negative value fills right to left and turns the label 180 degrees
    /// about y.
    /// </summary>
    public void UpdateRota(float angle)
    {
        if (angle > 0)
        {
            bar.fillDirection = UIProgressBar.FillDirection.LeftToRight;
            LaName.transform.localEulerAngles = new Vector3(0, 0, 0);
            barBack.fillDirection = UIProgressBar.FillDirection.LeftToRight;
        }
        else
        {
            bar.fillDirection = UIProgressBar.FillDirection.RightToLeft;
            LaName.transform.localEulerAngles = new Vector3(0, 180, 0);
            barBack.fillDirection = UIProgressBar.FillDirection.RightToLeft;
        }
    }

    public void UpdateBar(int atValue, int maxValue)
    {
        // The float casts avoid integer division; 30 of 120 gives 0.25, and a maxValue of 0 gives
        // a non-finite result.
        bar.value = (float)atValue / (float)maxValue;
    }

    /// <summary>
    /// A name not in the table leaves shownName empty, so level 7 shows "7."; a listed name shows,
    /// for example, "5.Ghost General".
    /// </summary>
    public void InitBarName(string myName, int level)
    {
        string shownName = string.Empty;
        switch (myName)
        {
            case "小飞龙": shownName = "Small dragon"; break;
            case "小幽灵": shownName = "Small ghost"; break;
            case "木乃伊胎": shownName = "Mummy tires"; break;
            case "哥布林仔": shownName = "Goblin "; break;
            case "小骷髅": shownName = "Small skull"; break;
            case "冰源熊仔": shownName = "Ice bear"; break;
            case "变异木乃伊": shownName = "Variation of mummies"; break;
            case "骷髅兵": shownName = "Skeleton soldier"; break;
            case "骷髅弓箭兵": shownName = "Skeletal Archer"; break;
            case "幽灵将军": shownName = "Ghost General"; break;
            case "亡灵骷髅": shownName = "Undead Skull"; break;
            case "骷髅盾牌兵": shownName = "Skeleton shield soldier"; break;
            case "低级暗黑精灵": shownName = "Low Dark Wizard"; break;
            case "中级暗黑精灵": shownName = "Dark Wizard"; break;
            case "高级暗黑精灵": shownName = "Advanced Dark Wizard"; break;
            case "低级野蛮兽": shownName = "Low-level savage beast"; break;
            case "中级野蛮兽": shownName = "Savage beast"; break;
            case "高级野蛮兽": shownName = "Advanced savage beast"; break;
            case "低级钢铁巨魔": shownName = "Low-level steel troll"; break;
            case "中级钢铁巨魔": shownName = "Iron Troll"; break;
            case "高级钢铁巨魔": shownName = "Advanced Steel Troll"; break;
            case "低级矮人剑客": shownName = "Low Dwarf Swordsman"; break;
            case "中级矮人剑客": shownName = "Dwarf Swordsman"; break;
            case "高级矮人剑客": shownName = "Advanced Dwarf Swordsman"; break;
        }
        LaName.text = level.ToString() + "." + shownName;
    }
}
