/*
 * Each frame, after other scripts have moved it, repositions this object so the main camera's view
 * stays inside optional top, down, left and right boundary transforms. The view's extents are
 * measured at the near clip plane, and each coordinate is truncated to whole units.
 */
using UnityEngine;


[DefaultExecutionOrderAttribute(500)]
public class CameraClamp : MonoBehaviour
{

    public Transform top;
    public Transform down;
    public Transform left;
    public Transform right;

    Vector3 pos;
    float zOld = -888;

    public float offsetDownW;
    public float offsetDown;

    void Awake()
    {

    }

    // Start is called before the first frame update
    void Start()
    {
        print("CameraClampカメラZ座標" + transform.position.z);
        pos = transform.position;
    }

    void LateUpdate()
    {
        Vector3 mostBottomLeft = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, Camera.main.nearClipPlane));
        Vector3 mostTopRight = Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, Camera.main.nearClipPlane));
        // A world point offsetDown/offsetDownW of the way up the viewport; the down clamp aligns
        // the boundary with this line instead of the bottom edge. With a view 10 high and a
        // fraction of 0.2, pos.y becomes down + 5 - 2 = down + 3.
        Vector3 offset = Camera.main.ViewportToWorldPoint(new Vector3(0, offsetDown/offsetDownW, Camera.main.nearClipPlane));

        pos = transform.position;

        if (top != null)
        {
            // Applies only when the boundary is inside the view, and moves the center half the
            // view height below it.
            if (top.position.y <= mostTopRight.y)
            {
                float gap = (mostTopRight.y - mostBottomLeft.y) / 2;
                pos.y = (int)(top.position.y - gap);
            }
        }

        // Runs after the top check, so it wins when both apply.
        if (down != null)
        {
            if (down.position.y >= offset.y)
            {
                float gap = (mostTopRight.y - mostBottomLeft.y) / 2;
                pos.y = (int)(down.position.y + gap + (mostBottomLeft.y - offset.y));
            }
        }

        if (left != null)
        {
            if (left.position.x >= mostBottomLeft.x)
            {
                float gap = (mostTopRight.x - mostBottomLeft.x) / 2;
                pos.x = (int)(left.position.x + gap);

                // With both bounds set and the view wider than the span between them, the camera is
                // centered between them.
                if (right != null && mostTopRight.x - mostBottomLeft.x >= right.position.x - left.position.x)
                {
                    // The cast happens before the division, so bounds at 3 and 4 give 7 / 2 = 3.
                    pos.x = (int)(right.position.x + left.position.x) / 2;
                }
            }
        }

        // Runs after the left check, so its result replaces left's unless the span fits and both
        // center the camera.
        if (right != null)
        {
            if (right.position.x <= mostTopRight.x)
            {
                float gap = (mostTopRight.x - mostBottomLeft.x) / 2;
                pos.x = (int)(right.position.x - gap);

                if (left != null && mostTopRight.x - mostBottomLeft.x >= right.position.x - left.position.x)
                {
                    pos.x = (int)(right.position.x + left.position.x) / 2;
                }
            }
        }

        if(pos.z==0)
        {
            print("CameraClamp FixedUpdateカメラZ座標" + pos.z + " old=" + zOld);
        }
        zOld = pos.z;
        transform.position = pos;

    }



}
