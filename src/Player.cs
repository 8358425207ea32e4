using UnityEngine;

/// <summary>
/// The player character: it can turn hungry and fires its weapons' bullets.
/// </summary>
public class Player : CharBase
{
    static public bool debugSPRate;
    public int id;
    public bool hungry;

    public void SetHungry()
    {
        hungry = true;
    }

    /// <summary>
    /// Fires the weapon's bullet from the weapon plus its bulletOffset, on the side its offsets
    /// take, with this player as the bullet's owner. Ranged weapons always fire, since they deal no
    /// hit themselves; a melee weapon only as a special (splv above 0).
    /// </summary>
    public void BulletSpecial(Weapons weapon, bool isMelee, int splv, float bonus)
    {
        if (isMelee && splv <= 0)
        {
            return;
        }
        // Weapons.Turn(true) puts the weapon's offsets on the positive x side; SetTempID has already
        // flipped bulletOffset's x once.
        float side = weapon.dirBool ? 1 : -1;
        Vector3 offset = new Vector3(-weapon.bulletOffset.x * side, weapon.bulletOffset.y, weapon.bulletOffset.z);
        Bullet bullet = Instantiate(weapon.tempBullet, weapon.transform.position + offset, Quaternion.identity);
        bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(bullet.speed * side, 0);
        BulletBlockHit hit = bullet.GetComponentInChildren<BulletBlockHit>();
        if (hit)
        {
            hit.myParent = gameObject;
        }
    }
}
