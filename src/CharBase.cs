using UnityEngine;

/// <summary>
/// A character that takes hits: it loses hit points, is knocked back, and at 0 dies and drops its
/// items.
/// </summary>
public class CharBase : MonoBehaviour
{
    public float hp = 10;
    /// <summary>
    /// Knockback speed for a knock of 1.
    /// </summary>
    public float knockBackSP = 200;

    /// <summary>
    /// The sign of dir gives the side the character is knocked to.
    /// </summary>
    public void Damage(GameObject attacker, float power, int hitType, float knock, bool isCritical, int spid, int splv, bool isWeapon, float dir)
    {
        hp -= power;
        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        rb.velocity = new Vector2(Mathf.Sign(dir) * knock * knockBackSP, rb.velocity.y);
        if (hp <= 0)
        {
            DropItem drop = GetComponent<DropItem>();
            if (drop)
            {
                drop.Drop();
            }
            Destroy(gameObject);
        }
    }
}
