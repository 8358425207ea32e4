/*
 * Moves this object from its start position toward a destination set by SetDestination over a
 * given time in unscaled seconds. It interpolates x when wide is set and y when high is set, and z
 * never changes.
 */
using UnityEngine;

[DefaultExecutionOrderAttribute(100)]
public class CameraControl : MonoBehaviour
{
    public bool offsetXflip;
    Vector3 offset;

    public bool offsetFlag;
    float offsetx;

    public bool wide;
    public bool high;
    float t;

    Vector3 startPosition;
    Vector3 targetPosition;
    float timeToReachTarget;

    // Start is called before the first frame update
    void Start()
    {
        CameraInit();
        
        startPosition = transform.position;
        targetPosition = transform.position;
    }

    public void CameraInit()
    {
        if (offsetFlag)
        {
            // During Start, targetPosition is still zero, so the offset equals the current
            // position.
            offset = transform.position - targetPosition;
        }
        else
        {
            offset = new Vector3(0, 100, transform.position.z);
        }
        offsetx = offset.x;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        Approaches();
    }

    public void OffsetFlip(int dir)
    {
        if (offsetXflip)
        {
            // With offsetx 5 and dir -1, the offset x becomes -5; this takes effect at the next
            // SetDestination.
            offset = new Vector3(offsetx * dir, offset.y, offset.z);
        }
    }

    public void Approaches(bool soku = false)
    {
        // t can pass 1, but Mathf.Lerp clamps it, so the object rests on the target; a time of 0
        // or soku jumps straight there.
        if (timeToReachTarget != 0)
        {
            t += Time.unscaledDeltaTime / timeToReachTarget;
            if (soku)
            {
                t = 1;
            }
        }
        else
        {
            t = 1;
        }

        float x = transform.position.x;
        float y = transform.position.y;

        if (wide)
        {
            x = Mathf.Lerp(startPosition.x, targetPosition.x, t);
        }
        if (high)
        {
            y = Mathf.Lerp(startPosition.y, targetPosition.y, t);
        }

        transform.position = new Vector3(x, y, transform.position.z);

    }

    public void SetDestination(Vector3 destination, float time)
    {
        t = 0f;
        startPosition = transform.position;

        timeToReachTarget = time;
        // The stored offset is added, so the object settles at destination plus offset.
        targetPosition = destination + offset;
    }

}
