/*
 * Exercises the Weapons component against a scene built by the constructor: a player at (100, 0),
 * an Info whose pc is that player, an ItemList, and an arrow prefab that every weapon receives as
 * its bullet template. The Weapon helper builds a weapon under the player from an item row. Tests
 * then advance time with Run and check sprites, powers, the swing arc, bow shots, which side is
 * hurt, and WeaponList lookup. The Enemy helper builds characters whose tag decides which side
 * they are on.
 */
using UnityEngine;
using Xunit;

public class WeaponTests : GameTest
{
    private Player player;
    private GameObject arrow;

    public WeaponTests()
    {
        GameObject pc = Make("Player", 100, 0);
        pc.tag = "Player";
        player = pc.AddComponent<Player>();
        pc.AddComponent<Rigidbody2D>();
        pc.SetActive(true);
        Info info = new GameObject("Info").AddComponent<Info>();
        info.pc = player;
        new GameObject("Items").AddComponent<ItemList>();
        // The arrow's child "Hit" carries the BulletBlockHit whose myParent the bow test expects
        // to be the player once a shot is fired.
        arrow = Engine.Prefab("Arrow");
        arrow.AddComponent<Bullet>();
        arrow.AddComponent<Rigidbody2D>();
        GameObject hit = new GameObject("Hit");
        hit.transform.SetParent(arrow.transform);
        hit.AddComponent<BulletBlockHit>();
    }

    /// <summary>
    /// A weapon made under the player from an item row, as the player makes it.
    /// </summary>
    private Weapons Weapon(int id, bool left = true)
    {
        GameObject prefab = Engine.Prefab("Weapon");
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<CircleCollider2D>();
        // tempBullet is set on the prefab before Instantiate so the clone is built with the arrow
        // as its bullet template.
        prefab.AddComponent<Weapons>().tempBullet = arrow.GetComponent<Bullet>();
        // Passing false to Instantiate keeps the prefab's local position relative to the player
        // rather than its world position.
        Weapons weapon = Object.Instantiate(prefab, player.transform, false).GetComponent<Weapons>();
        weapon.SetTempID(id);
        weapon.Turn(left);
        return weapon;
    }

    private static CharBase Enemy(string tag, float x)
    {
        // The character is placed at (x, 0); with the player at x 100, an x of 150 is on the
        // player's right and 50 on the left.
        GameObject obj = Make(tag, x, 0);
        obj.tag = tag;
        obj.AddComponent<Rigidbody2D>();
        obj.AddComponent<CircleCollider2D>();
        CharBase enemy = obj.AddComponent<CharBase>();
        obj.SetActive(true);
        return enemy;
    }

    [Fact]
    public void WeaponTakesItsTypePowerSpeedOffsetsAndFramesFromItsRow()
    {
        // Every item row is checked, not just weapons, so each row must build a usable weapon.
        for (int id = 0; id < DataBase.dataItem.Length; id++)
        {
            DataBase.DataItem item = DataBase.dataItem[id];
            Weapons weapon = Weapon(id);
            Assert.Equal(item.weaponType, (int)weapon.weaponType);
            Assert.Equal(new float[] { item.powerMin, item.powerMax, item.spRate, item.knockBackRate },
                new[] { weapon.powerMin, weapon.powerMax, weapon.baseAttackSP, weapon.knockRate });
            Assert.Equal(weapon.weaponType != Weapons.type.Melee, weapon.noHit);
            // A row with no weapon sprite gets six frames, the last being the row's bullet sprite
            // from bulletID.
            if (item.weaponSpriteID == -1)
            {
                Assert.Equal(6, weapon.sprite.Length);
                Assert.Same(Bullet.GetSpriteBullet(item.bulletID, 2), weapon.sprite[5]);
            }
            else
            {
                // Bows take five frames from sheet 3 and others four from sheet 2; the last frame
                // is at weaponSpriteID * frames + frames - 1, e.g. id 2 with four frames gives 11.
                int frames = weapon.weaponType == Weapons.type.Bow ? 5 : 4;
                Assert.Equal(frames, weapon.sprite.Length);
                Assert.Same(DataBase.GetSprite(frames == 5 ? 3 : 2, item.weaponSpriteID * frames + frames - 1), weapon.sprite[frames - 1]);
            }
        }
        Weapons bow = Weapon(2);
        Assert.Equal(new Vector3(16, 16, 0), bow.offset);
        Assert.Equal(new Vector3(-DataBase.baseBulletBow.x, 0, 0), bow.bulletOffset);
    }

    [Fact]
    public void SetPower2AddsTheItemsAndPlayersPower()
    {
        Weapons weapon = Weapon(0);
        weapon.SetPower2(1, 2, 10, 50, 3, 1.5f);
        Assert.Equal(new[] { 9f, 13f, 1.5f, 1.5f }, new[] { weapon.powerMin, weapon.powerMax, weapon.knockRate, weapon.attackBonus });
        // The logged animation speed may carry small float noise after 30, which the optional
        // decimal group allows.
        Assert.Matches("^武器＋PCの力=9～13:animeSP=30(.0+[0-9])?:knockRate=1.5$", Weapons.log);
    }

    [Fact]
    public void SwingTurnsItsHitCircleAlongTheArcAndIsDestroyedAfterItsFrames()
    {
        Weapons weapon = Weapon(0, false);
        CircleCollider2D circle = weapon.GetComponent<CircleCollider2D>();
        Run(Frame);
        // The player's x of 100 plus the weapon's 16 y offset places it at (100, 16).
        Assert.Equal(new Vector3(100, 16, 0), weapon.transform.position);
        // One frame into the arc the hit circle sits at 45 degrees on a radius of 15, about 10.607
        // along x.
        Assert.Equal(15 * Mathf.Sin(45 * Mathf.Deg2Rad), circle.offset.x, 3);
        // Until SetPower2, the swing runs at the weapon's base speed: 10 frames a second.
        Run(12 * Frame);
        Assert.Equal(new Vector2(0, 15), circle.offset);
        Run(0.25f);
        Assert.Equal(Quaternion.Euler(0, 0, 90), weapon.transform.rotation);
        Run(0.4f);
        // A melee swing fires a bullet only as a special.
        Assert.Empty(Object.FindObjectsOfType<Bullet>());
        Run(0.1f);
        Assert.True(weapon == null);

        // With itemSPLV set to 1 the next swing counts as a special and fires a bullet within 0.75
        // s.
        ItemList.main.itemSPLV = 1;
        Weapon(0);
        Run(0.75f);
        Assert.Single(Object.FindObjectsOfType<Bullet>());
    }

    [Fact]
    public void BowFiresItsBulletOnItsFacingSideAtItsFrameWithThePlayerAsOwner()
    {
        Weapons bow = Weapon(2);
        // The bow fires after 0.25 s and by 0.35 s.
        Run(0.25f);
        Assert.Empty(Object.FindObjectsOfType<Bullet>());
        Run(0.1f);
        Bullet bullet = Object.FindObjectsOfType<Bullet>()[0];
        // With Turn(true) the shot starts 32 to the right of the player's x and moves at +speed;
        // Turn(false) below gives 68 and -speed.
        Assert.Equal(new Vector3(132, 16, 0), bullet.transform.position);
        Assert.Equal(new Vector2(bullet.speed, 0), bullet.GetComponent<Rigidbody2D>().velocity);
        Assert.Same(player.gameObject, bullet.GetComponentInChildren<BulletBlockHit>().myParent);

        // The first bullet is removed so the lookup below finds the second bow's shot.
        Object.Destroy(bullet.gameObject);
        Weapon(2, false);
        Run(0.35f);
        bullet = Object.FindObjectsOfType<Bullet>()[0];
        Assert.Equal(new Vector3(68, 16, 0), bullet.transform.position);
        Assert.Equal(-bullet.speed, bullet.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void SwingHurtsOnlyTheOppositeSide()
    {
        Weapons weapon = Weapon(0);
        CharBase enemy = Enemy("Enemy", 150);
        CharBase ally = Enemy("Player", 150);
        // SendMessage calls the trigger handler directly, so hits are tested without a physics
        // step.
        weapon.gameObject.SendMessage("OnTriggerEnter2D", enemy.GetComponent<CircleCollider2D>());
        weapon.gameObject.SendMessage("OnTriggerEnter2D", ally.GetComponent<CircleCollider2D>());
        Assert.InRange(enemy.hp, 2, 5);
        Assert.Equal(enemy.knockBackSP, enemy.GetComponent<Rigidbody2D>().velocity.x);
        // The ally tagged "Player" is on the owner's side and keeps its 10 hp.
        Assert.Equal(10, ally.hp);

        // An enemy on the owner's left is knocked to the left.
        CharBase left = Enemy("Enemy", 50);
        weapon.gameObject.SendMessage("OnTriggerEnter2D", left.GetComponent<CircleCollider2D>());
        Assert.Equal(-left.knockBackSP, left.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void WeaponListFindsAWeaponsIndex()
    {
        GameObject[] weapons = { Engine.Prefab("Sword"), Engine.Prefab("Bow") };
        GameObject obj = Make("WeaponList");
        obj.AddComponent<WeaponList>().obj = weapons;
        obj.SetActive(true);
        Assert.Equal(1, WeaponList.main.GetNum(weapons[1]));
        // Axe is not in the list and gets 0 here.
        Assert.Equal(0, WeaponList.main.GetNum(Engine.Prefab("Axe")));
    }
}
