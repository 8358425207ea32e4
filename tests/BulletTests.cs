/*
 * Tests the bullet's wall collisions by sending a collision message to its child hit object. The
 * wall is at x 100, and the bullet starts with one bounce left and velocity (300, −50). The
 * constructor builds the info object with the player as owner, the bullet, its explosion and two
 * effect prefabs. Each test checks the bounce count, the velocity, the effects spawned and what is
 * destroyed.
 */
using UnityEngine;
using Xunit;

public class BulletTests : GameTest
{
    private GameObject owner;
    private GameObject wall;
    private Bullet bullet;
    private BulletBlockHit hit;

    public BulletTests()
    {
        new GameObject("Items").AddComponent<ItemList>();
        owner = new GameObject("Player");
        owner.tag = "Player";
        new GameObject("Info").AddComponent<Info>().pc = owner.AddComponent<Player>();
        wall = new GameObject("Wall");
        wall.transform.position = new Vector3(100, 0, 0);

        GameObject obj = Make("Bullet", 90, 10);
        bullet = obj.AddComponent<Bullet>();
        bullet.boundCnt = 1;
        bullet.explosion = Engine.Prefab("Explosion");
        obj.AddComponent<Rigidbody2D>().velocity = new Vector2(300, -50);
        GameObject child = new GameObject("Hit");
        child.transform.SetParent(obj.transform, false);
        hit = child.AddComponent<BulletBlockHit>();
        hit.myParent = owner;
        hit.upEffect = Effect("UpEffect");
        hit.sideEffect = Effect("SideEffect");
        obj.SetActive(true);
    }

    /// <summary>
    /// An effect that hurts like a weapon of the bullet's owner.
    /// </summary>
    private static GameObject Effect(string name)
    {
        GameObject effect = Engine.Prefab(name);
        effect.AddComponent<SpriteRenderer>();
        effect.AddComponent<CircleCollider2D>();
        effect.AddComponent<Weapons>();
        // A scale of 2 on x lets the side test check that the spawned effect keeps this size and
        // takes the sign of the hit object's scale: 2 × −1 = −2.
        effect.transform.localScale = new Vector3(2, 1, 1);
        return effect;
    }

    private void Hit(Vector2 point, Vector2 normal)
    {
        // SendMessage calls the collision handler directly with the wall as the other body, so no
        // physics step is needed.
        hit.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(wall, new ContactPoint2D(point, normal)));
    }

    [Fact]
    public void BulletBouncesWhileItsCountLastsThenExplodesWithTheUpEffect()
    {
        Hit(new Vector2(100, 10), new Vector2(-1, 0));
        Assert.Equal(0, bullet.boundCnt);
        // A normal of (−1, 0) reverses only x: (300, −50) becomes (−300, −50), and the count drops
        // from 1 to 0.
        Assert.Equal(new Vector2(-300, -50), bullet.GetComponent<Rigidbody2D>().velocity);

        Hit(new Vector2(95, 0), new Vector2(0, 1));
        Weapons effect = wall.GetComponentInChildren<Weapons>();
        // With no bounces left the bullet explodes. The up effect is parented to the wall, so its
        // local x is the contact's 95 minus the wall's 100, which is −5.
        Assert.Equal(new Vector3(-5, 0, -1), effect.transform.localPosition);
        Assert.Same(owner, effect.myParent);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Explosion(Clone)");
        Run(Frame);
        Assert.True(bullet == null && hit == null);
        Run(1);
        Assert.True(effect == null);
    }

    [Fact]
    public void SideEffectFacesTheBulletsWay()
    {
        bullet.boundCnt = 0;
        hit.transform.localScale = new Vector3(-1, 1, 1);
        Hit(new Vector2(100, 10), new Vector2(-1, 0));
        Weapons effect = wall.GetComponentInChildren<Weapons>();
        Assert.Equal("SideEffect(Clone)", effect.name);
        Assert.Equal(-2, effect.transform.localScale.x);
        Assert.Same(owner, effect.myParent);
    }

    [Fact]
    public void RisingBulletPassesThroughChests()
    {
        wall.tag = "Chest";
        bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 100);
        Hit(new Vector2(100, 10), new Vector2(0, -1));
        // A bullet moving up into a chest leaves the count at 1.
        Assert.Equal(1, bullet.boundCnt);
    }
}
