using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Button hooks that play fixed click sounds.
/// </summary>
public class ButtonEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {


    }

    // Update is called once per frame
    void Update () {
	}

    public void ClickSound()
    {
        Sound.Play(4, 2, true);
    }
    public void ClickSoundPause()
    {
        Sound.Play(14, 2, true);
    }
}
