using UnityEngine;

/// <summary>
/// A fired bullet: it bounces off walls while boundCnt lasts (BulletBlockHit), then may leave an
/// explosion.
/// </summary>
public class Bullet : MonoBehaviour
{
    public int boundCnt;
    public float speed = 300;
    public GameObject explosion;

    /// <summary>
    /// Frames of each bullet on the bullets' sheet.
    /// </summary>
    public const int frames = 3;

    /// <summary>
    /// Leaves the explosion where the bullet is; false when it has none.
    /// </summary>
    public bool SetExplosion()
    {
        if (!explosion)
        {
            return false;
        }
        Instantiate(explosion, transform.position, Quaternion.identity);
        return true;
    }

    public static Sprite GetSpriteBullet(int bulletID, int frame)
    {
        return DataBase.GetSprite(DataBase.sheetBullet, bulletID * frames + frame);
    }
}
