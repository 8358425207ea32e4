using UnityEngine;

/// <summary>
/// Plays a sound on every left mouse or first touch press.
/// </summary>
public class ClickSound : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0)) 
        {
            Sound.Play(5, 3, false);
        }
    }
}
