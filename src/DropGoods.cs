/*
 * Turns a dropped item into a pickup. Each frame it checks whether the character's marker point is
 * within 0.15 units; if so it grants the reward, plays the pickup animation and removes itself.
 * The spawner calls InitGoods to set the item kind and, optionally, its label and icon. Start
 * finds the knapsack and character controller by scene object name, so those objects must exist
 * when the pickup starts. Equipment first passes the knapsack's capacity check, while HP, MP and
 * ticket pickups skip it.
 */
using UnityEngine;

public class DropGoods : MonoBehaviour
{
    public UILabel GoodsName;
    public UISprite GoodsIconSpriteName;
    public Animation DropAnim;
    public GameObject DropEffectGa;
    public float playerDropEffectDelayTime;
    private DropGoodsEnum myDropGood;
    private Transform AtCharacterPosi;
    private CharacterKnapsack myKnapsack;
    private CharacterControl myControl;
    private float tempDropEffectTime;
    /// <summary>
    /// isDrop keeps the reward to a single grant even though the in-range branch keeps running
    /// until the object is destroyed. isInfo limits the full-backpack message to once per approach.
    /// </summary>
    private bool isDrop = false;
    private bool isInfo = false;
    [HideInInspector]
    public Equip dropEquip = new Equip();
    void Start()
    {
        myKnapsack = GameObject.Find("_InitCharacter").GetComponent<CharacterKnapsack>();
        myControl = GameObject.Find("CharacterControl").GetComponent<CharacterControl>();
        // Distance tests use this marker's transform, not the character model.
        AtCharacterPosi = GameObject.Find("CharacterControl").GetComponent<CharacterControl>().AtCharacterPrefab.transform;
    }
    public void InitGoods(string goodsName, string goodsIconSpriteName,Color goodsColor,DropGoodsEnum dropgood)
    {
        if (GoodsName != null)
        {
            GoodsName.text = ConvertNameItem.Instance.ConverAll(goodsName);
        }
        if (GoodsName != null)
        {
            GoodsName.color = goodsColor;
        }
        if (GoodsIconSpriteName != null)
        {
            GoodsIconSpriteName.spriteName = goodsIconSpriteName;
        }

        myDropGood = dropgood;
    }
    public void InitGoods(DropGoodsEnum dropgood)
    {
        myDropGood = dropgood;
    }
    void Update()
    {
        JumpDrop();
    }

    void JumpDrop()
    {
        // Only x and y are compared, so a difference in z (depth) never blocks the pickup.
        if (Vector2.Distance(new Vector2(transform.position.x, transform.position.y),new Vector2(AtCharacterPosi.position.x,AtCharacterPosi.position.y)) <= 0.15f)
        {
            if (myDropGood == DropGoodsEnum.Equip && !myKnapsack.IsKnapsackVolume(dropEquip.EquipType))
            {
                if (!isInfo)
                {
                    Messenger.Broadcast<string>("AddInfo", "Backpack is full，Pickup failed");
                }
                isInfo = true;
                return;
            }
            // This runs on every frame in range, so the effect delay restarts each frame while the
            // pickup stays in range.
            tempDropEffectTime = playerDropEffectDelayTime;
            DropAnim.Play();
            Destroy(this.gameObject,0.8f);
            if (!isDrop)
            {
                switch (myDropGood)
                {
                    case DropGoodsEnum.Equip://掉落装备
                        myKnapsack.AddEquip(dropEquip);
                        Camera.main.GetComponent<AudioSource>().PlayOneShot(Resources.Load("Sound/按钮/捡起小东西") as AudioClip);
                        break;
                    case DropGoodsEnum.HP://掉落HP
                        // Example: MaxHp 1000 and a roll of 0.2 give 200. With CurHp 900, the cap
                        // below cuts it to 100, so HP never passes MaxHp.
                        int addhp = (int)(myControl.myC_property.C_property.MaxHp * UnityEngine.Random.Range(0.15f, 0.3f));

                        if (addhp+myControl.myC_property.C_property.CurHp>myControl.myC_property.C_property.MaxHp)//如果HP满了的话，则掉落恢复小于15%的HP
                        {
                            addhp = myControl.myC_property.C_property.MaxHp - myControl.myC_property.C_property.CurHp;
                        }
                         myControl.AddHP(addhp);
                         myControl.myC_hdTextControl.InstanceText("+" + addhp.ToString(), Color.red);
                        Camera.main.GetComponent<AudioSource>().PlayOneShot(Resources.Load("Sound/按钮/恢复血") as AudioClip, 0.5f);
                        break;
                    case DropGoodsEnum.MP://掉落MP

                        // Same scheme with a 20–35% roll: MaxMp 500 and a roll of 0.3 give 150,
                        // capped at MaxMp − CurMp.
                        int addmp = (int)(myControl.myC_property.C_property.MaxMp * UnityEngine.Random.Range(0.2f, 0.35f));
                        if (addmp + myControl.myC_property.C_property.CurMp > myControl.myC_property.C_property.MaxMp)//如果MP满了的话，则掉落恢复小于20%的MP
                        {
                            addmp = myControl.myC_property.C_property.MaxMp - myControl.myC_property.C_property.CurMp;
                        }
                          myControl.AddMP(addmp);
                         myControl.myC_hdTextControl.InstanceText("+" + addmp.ToString(), Color.blue);
                        Camera.main.GetComponent<AudioSource>().PlayOneShot(Resources.Load("Sound/按钮/恢复魔") as AudioClip);
                        break;
                    case DropGoodsEnum.Ticket:
                        myKnapsack.AddProp(PropEnum.Ticket);
                        Camera.main.GetComponent<AudioSource>().PlayOneShot(Resources.Load("Sound/按钮/捡起小东西") as AudioClip);
                        break;
                }
            }
            isDrop = true;
        }
        else
        {
            isInfo = false;
        }

        // After pickup the countdown runs down from playerDropEffectDelayTime. DropEffectGa is
        // switched on once it reaches zero, if the object still exists.
        if (isDrop)
        {
            tempDropEffectTime -= Time.deltaTime;
            if (tempDropEffectTime <= 0.0f)
            {
                if (DropEffectGa != null)
                {
                    DropEffectGa.SetActive(true);
                }
            }
        }
    }
}
