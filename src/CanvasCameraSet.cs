using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// Points the canvas at the main camera, assigning it again whenever the reference goes null.
/// </summary>
public class CanvasCameraSet : MonoBehaviour
{
    // Start is called before the first frame update
    void Awake()
    {
        GetComponent<Canvas>().worldCamera = Camera.main;
    }

    /// <summary>
    /// Checked on the physics tick so a camera lost on scene change is picked up again.
    /// </summary>
    void FixedUpdate()
    {
        if (GetComponent<Canvas>().worldCamera == null)
        {
            GetComponent<Canvas>().worldCamera = Camera.main;
        }
    }
}
