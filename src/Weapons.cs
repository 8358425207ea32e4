/*
 * Runs a single weapon swing or throw. SetTempID configures it from DataBase.dataItem, and
 * SetPower2 replaces its damage, speed and knockback with stat-adjusted values. Each frame, Update
 * advances animeCnt and SetAnimePos turns it into a sprite frame, a collider position on an arc,
 * and for some weapons a rotation. Once the frame index reaches addBulletFrame, the player's
 * BulletSpecial fires one time, and the object destroys itself after its last frame. Only Melee
 * weapons deal contact damage, to the opposing side only.
 */
using System.Collections.Generic;
using UnityEngine;
public class Weapons : MonoBehaviour
{
    [HideInInspector]
    public int spid;
    public int tempID;
    /// <summary>
    /// SetTempID sets noHit for every type except Melee, so only Melee weapons damage through their
    /// own trigger.
    /// </summary>
    public enum type
    {
        Melee = 0,  //近接
        Throw = 1,  //投げる
        Bow = 2,    //弓
        Magic = 3,   //魔法ブーメラン
        Magic2 = 4,   //魔法ブーメラン
        Throw2 = 5, //スパークボール
    }
    ;
    public float basePowerMin = 5;
    public float basePowerMax = 8;
    public float baseAttackSP = 0.1f;
    public float knockRate = 1;
    public type weaponType;
    public Sprite[] sprite = new Sprite[4];

    public bool dir90;

    private float ang;


    public float colliderDis = 15;
    public bool noHit;
    public float bodyDis;
    public int addBulletFrame;
    private int splv;
   
    [HideInInspector]
    public Vector3 bulletOffset;
    public Vector3 offset;
    public Bullet tempBullet;

    private float animeSP;

    [HideInInspector]
    public float attackBonus = 1;
    private int itemNum;

    [HideInInspector]
    public int bulletID;
    [HideInInspector]
    public GameObject myParent;

    private StringLocalize weaponName;
    private StringLocalize weaponText;

    private float animeCnt;
    [HideInInspector]
    public float powerMin;
    [HideInInspector]
    public float powerMax;

    private int itemKnock;

    private int weaponSpriteID;

    [HideInInspector]
    public bool dirBool;
    private int dir = -1;

    private bool firing = true;
    private float powerRate = 1;

    private string myParentTag;
    // Use this for initialization
    public void SetNum(int num)
    {
        itemNum = num;
    }
    public string GetText()
    {
        return weaponText.GetText();
    }
    public string GetName()
    {
        return weaponName.GetText();
    }
    void Awake()
    {
        // Raises baseAttackSP to at least 0.1 before it scales the animation speed.
        if (baseAttackSP <= 0.1f)
        {
            baseAttackSP = 0.1f;
        }
        animeSP = baseAttackSP * DataBase.baseWeaponSP;
        // The object must already have a parent when Awake runs; that parent becomes the owner
        // used for side checks and knockback direction.
        SetParent(transform.parent.gameObject);
        powerMin = basePowerMin;
        powerMax = basePowerMax;
    }
    public void SetTempID(int id)
    {
        tempID = id;
        DataBase.DataItem item = DataBase.dataItem[tempID];
        weaponType = (type)item.weaponType;

        powerMin = item.powerMin;
        powerMax = item.powerMax;
        baseAttackSP = item.spRate;
        knockRate = item.knockBackRate;
        bodyDis = 0;
        // Bows sit at a diagonal offset with the collider at their centre and skip the doubled
        // lifetime; every other type swings at collider radius 15.
        if (weaponType == type.Bow)
        {
            dir90 = false;
            offset = new Vector3(16, 16, 0);
            colliderDis = 0;
        }
        else
        {
            dir90 = true;
            offset = new Vector3(0, 16, 0);
            colliderDis = 15;
        }

        switch (weaponType)
        {
            case type.Magic:
                noHit = true;
                bulletOffset = DataBase.baseBulletMagic;
                break;
            case type.Magic2:
                noHit = true;
                bulletOffset = DataBase.baseBulletMagic2;
                break;
            case type.Throw2:
                noHit = true;
                bulletOffset = DataBase.baseBulletThrow2;
                break;
            case type.Throw:
                noHit = true;
                bulletOffset = DataBase.baseBulletThrow;
                break;
            case type.Bow:
                noHit = true;
                bulletOffset = DataBase.baseBulletBow;
                break;
            default:
                noHit = false;
                bulletOffset = Vector3.zero;
                break;
        }
        int spriteType = 2;//2:tex
        // A weaponSpriteID of -1 means the weapon reuses bullet art. Its six frames show each
        // bullet sprite twice (i/2 gives 0,0,1,1,2,2), and the bullet fires at frame 6.
        if(item.weaponSpriteID == -1)
        {
            offset = new Vector3(8, 16, 0);
            colliderDis = 0;
            bodyDis = 8;
            dir90 = false;
            sprite = new Sprite[6];
            for(int i = 0;i < sprite.Length; i++)
            {
                sprite[i] = Bullet.GetSpriteBullet(item.bulletID, i/2);
            }
            addBulletFrame = sprite.Length;
        }
        else
        {
            List<int[]> temp = new List<int[]>();
            switch (weaponType)
            {
                default:
                    addBulletFrame = 7;
                    temp.Add(new int[] { 0, 1, 2, 3 });
                    break;
                case Weapons.type.Bow:
                    temp.Add(new int[] { 0, 1, 2, 3, 4 });
                    spriteType = 3;
                    addBulletFrame = 3;
                    break;
            }
            List<Sprite[]> spriteObj = new List<Sprite[]>();
            // sprite is assigned inside the Add call, so filling spriteObj[0] fills sprite.
            spriteObj.Add(sprite = new Sprite[temp[0].Length]);
            // Frames are read in consecutive blocks: weaponSpriteID 3 reads indexes 12–15 from
            // type 2, while a bow with ID 3 reads 15–19 from type 3.
            int spriteOffset = item.weaponSpriteID * temp[0].Length;
            for (int j = 0; j < temp.Count; j++)
            {
                for (int k = 0; k < temp[j].Length; k++)
                {
                    spriteObj[j][k] = DataBase.GetSprite(spriteType, spriteOffset + temp[j][k]);
                }
            }
        }
        bulletID = item.bulletID;
        weaponSpriteID = item.weaponSpriteID;
        // The bullet offset's x is negated after the type defaults are chosen.
        bulletOffset = new Vector3(bulletOffset.x * -1, bulletOffset.y, bulletOffset.z);
    }
    public void SetPower2(int min, int max, int itemSp, int knock, int power, float bonusRate)
    {
        int newmin = 0;
        int newmax = 0;
        float newsp = 100;
        float newknock = 100;
        // Speed and knockback come back as percentages that default to 100. A result of 150 gives
        // animeSP 1.5 × baseWeaponSP, and 80 gives knockRate 0.8.
        DataBase.GetWeaponPower(tempID, min, max, itemSp, knock, ref newmin, ref newmax, ref newsp, ref newknock);
        attackBonus = bonusRate;
        animeSP = newsp / 100 * DataBase.baseWeaponSP;

        knockRate = newknock / 100;

        // The character's power is added to both ends of the range.
        powerMin = newmin + power;
        powerMax = newmax + power;
        log = "武器＋PCの力=" + powerMin + "～" + powerMax + ":animeSP=" + animeSP + ":knockRate=" + knockRate;
    }
    public static string log = string.Empty;
    void Start()
    {
        // The x offset is mirrored by dir: offset.x 16 moves +16 when dir is -1 and -16 when dir
        // is 1. Turn must therefore be called before Start.
        transform.position += new Vector3 (offset.x * dir * -1, offset.y, offset.z);
        if (sprite.Length > 0)
        {
            GetComponent<SpriteRenderer>().sprite = sprite[0];
        }
        SetAnimePos();
        spid = ItemList.main.GetItemSPID();
        splv = ItemList.main.GetItemSPLV();
    }
    private void SetAnimePos()
    {
        if (sprite.Length > 0)
        {
            // The frame index is floor(animeCnt × animeSP) mod the frame count; animeSP 10 at 0.25
            // s gives frame 2.
            GetComponent<SpriteRenderer>().sprite = sprite[(int)(animeCnt * animeSP) % (sprite.Length)];
        }
        if (weaponType == type.Bow)
        {
            return;
        }
          
        // Each frame turns the swing by 22.5 degrees from 45. Frames 0–3 give angles 45, 22.5, 0
        // and -22.5, placing the collider on a circle of radius colliderDis; at 45 degrees and
        // radius 15 it sits near (10.6, 10.6).
        ang = (int)(animeCnt * animeSP % sprite.Length) * 22.5f;
        Vector3 offset = Vector2.zero;

        offset.x += Mathf.Sin(Mathf.Deg2Rad * (45f - ang)) * colliderDis;
        offset.y += Mathf.Cos(Mathf.Deg2Rad * (45f - ang)) * colliderDis;
        GetComponent<CircleCollider2D>().offset = offset;

        offset.x += Mathf.Sin(Mathf.Deg2Rad * (45f - ang)) * bodyDis;
        offset.y += Mathf.Cos(Mathf.Deg2Rad * (45f - ang)) * bodyDis;
        // Sprite-sheet weapons rotate 90 × dir once the frame index reaches 4, the second half of
        // a doubled swing. Bullet-art weapons instead follow their owner every frame, with the
        // collider arc and bodyDis added to the local position.
        if (weaponSpriteID != -1)
        {
            if ((int)(animeCnt * animeSP) >= 4)
            {
                GetComponent<Transform>().rotation = Quaternion.Euler(0.0f, 0.0f, 90 * dir);
            }
        }
        else
        {
            GetComponent<Transform>().position = myParent.transform.position + new Vector3(this.offset.x * dir * -1, this.offset.y, this.offset.z);
            GetComponent<Transform>().localPosition += offset;
        }
    }
	// Update is called once per frame
	void Update ()
    {
        // dir90 doubles the lifetime: a 4-frame swing lasts until index 8 and fires at 7. A bow's
        // 5 frames last until 5 and fire at 3.
        int time = sprite.Length;
        if (dir90)
        {
            time *= 2;
        }
        animeCnt += Time.deltaTime;
        SetAnimePos();

        // The fire check runs before the destroy check, so bullet-art weapons, where both limits
        // are 6, still fire in their last frame.
        if (firing && (int)(animeCnt * animeSP) >= addBulletFrame)
        {
            Info.main.pc.BulletSpecial(this, (weaponType == type.Melee), ItemList.main.GetItemSPLV(), attackBonus);
            firing = false;
        }
        if ((int)(animeCnt * animeSP) >= time )
        {
            Destroy (gameObject);
        }
    }
    private void SetData(float min, float max, float knock, float bonus)
    {
        powerMin = min;
        powerMax = max;
        knockRate = knock;
        attackBonus = bonus;
    }
    public void SetParent(GameObject p)
    {
        myParent = p;
        myParentTag = myParent.tag;
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (Info.main.GetFade())
        {
            return;
        }
        if (noHit)
        {
            return;
        }
        if (myParent == collision.gameObject)
        {
            return;
        }
        // Damage applies only between opposite sides; a weapon owned by anything other than Player
        // or Enemy never hits.
        if (collision.gameObject.tag == "Enemy" && myParentTag == "Player"
            || collision.gameObject.tag == "Player" && myParentTag == "Enemy"
            )
        {
            // Float Random.Range includes both ends, and attackBonus then scales the roll.
            float power = Random.Range(powerMin, powerMax);
            power *= attackBonus;

            float knock = knockRate;

            float dir = 0;
            if(myParent)
            {
                // The sign of the horizontal gap from owner to target gives the knockback
                // direction; it stays 0 without an owner.
                dir = collision.gameObject.transform.position.x - myParent.transform.position.x;
            }
            collision.gameObject.GetComponent<CharBase>().Damage(gameObject, power, 0, knock,false, spid, splv, true, dir);

        }
        else
        {
            return;
        }
    }
    public void Turn(bool left)
    {
        // Left maps to dir -1 and right to 1; Start's placement and the swing rotation both read
        // this value.
        dirBool = left;
        if(left)
        {
            dir = -1;
        }
        else
        {
            dir = 1;
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
    }
}
