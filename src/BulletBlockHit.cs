/*
 * Handles a bullet's child collider hitting something. The parent bullet bounces while its
 * Bullet.boundCnt lasts. Otherwise the bullet explodes, is removed, and a one-second hit effect is
 * spawned at the contact point, parented to the struck object and chosen by the contact normal.
 */
using UnityEngine;

public class BulletBlockHit : MonoBehaviour
{
    public GameObject upEffect;
    public GameObject sideEffect;
    private Vector3 oldpos;
    private Vector2 move;
    private Rigidbody2D rb;
    public GameObject myParent;
    bool destroy = false;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (destroy)
        {
            return;
        }
    }

    void FixedUpdate()
    {
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Chest contacts are ignored while the parent bullet moves upward, so only a falling
        // bullet can hit a chest.
        if (coll.gameObject.tag == "Chest")
        {
            if (transform.parent.GetComponent<Rigidbody2D>().velocity.y > 0)
            {
                return;
            }
        }


        // Destroy takes effect at the end of the frame, so this flag stops a second contact in the
        // same frame from exploding the bullet again.
        if(destroy)
        {
            return;
        }
        if(transform.parent.GetComponent<Bullet>())
        {
            int cnt = transform.parent.GetComponent<Bullet>().boundCnt;
            if(cnt > 0)
            {
                transform.parent.GetComponent<Bullet>().boundCnt--;
                Vector3 vel = transform.parent.GetComponent<Rigidbody2D>().velocity;
             
                // Mirrors the velocity about the contact normal: (3,-4) against a floor normal
                // (0,1) becomes (3,4).
                transform.parent.GetComponent<Rigidbody2D>().velocity = Vector2.Reflect (vel, coll.contacts[0].normal);

                return;
            }
        }
        // Parent bullet is assumed present here.
        transform.parent.GetComponent<Bullet>().SetExplosion();
        Destroy(gameObject);
        Destroy(transform.parent.gameObject);
        destroy = true;
        // A normal with y above 0.5 lies within 60 degrees of straight up (cos 60° = 0.5) and
        // selects upEffect; steeper surfaces select sideEffect.
        if(coll.contacts[0].normal.y > 0.5f)
        {
            if (!upEffect)
            {
                return;
            }
            GameObject obj = Instantiate(upEffect, coll.gameObject.transform, false);
            // The effect is parented without keeping its world position, so the world contact
            // point is converted into the struck object's local space.
            obj.transform.localPosition = coll.transform.InverseTransformPoint(coll.contacts[0].point);
            obj.transform.localPosition += Vector3.back;
            if (obj.GetComponent<Weapons>())
            {
                obj.GetComponent<Weapons>().SetParent(myParent);
            }
            Destroy(obj, 1.0f);
        }
        else
        {
            if(sideEffect == null)
            {
                return;
            }
            print(coll.contacts[0].point);
            GameObject obj = Instantiate(sideEffect, coll.gameObject.transform, false);
            obj.transform.localPosition = coll.transform.InverseTransformPoint(coll.contacts[0].point);

            // Abs strips the prefab's own sign before applying this object's facing, so a prefab x
            // scale of -2 on a bullet scaled -1 ends up as -2.
            if (transform.localScale.x > 0)
            {
                obj.transform.localScale = new Vector3(Mathf.Abs(obj.transform.localScale.x) * 1, obj.transform.localScale.y, obj.transform.localScale.z);
            }
            else
            {
                obj.transform.localScale = new Vector3(Mathf.Abs(obj.transform.localScale.x) * -1, obj.transform.localScale.y, obj.transform.localScale.z);
            }
            if (obj.GetComponent<Weapons>())
            {
                obj.GetComponent<Weapons>().SetParent(myParent);
            }
            obj.transform.localPosition += Vector3.back;
            Destroy(obj, 1.0f);
        }
    }
}
