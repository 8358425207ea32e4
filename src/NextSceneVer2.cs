using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A door to the next scene: entering puts up the fade, and once the screen is black the next
/// scene is loaded beside this one and made active; BlackFade then fades back and unloads the
/// scene left.
/// </summary>
public class NextSceneVer2 : MonoBehaviour
{
    // 0 fading to black, 1 black, 2 fading back.
    static public int fadeStatus;
    public string nextScene;
    public BlackFade fade;
    private bool entered;

    public void Enter()
    {
        SceneCtrl.loadSceneName = SceneManager.GetActiveScene().name;
        fadeStatus = 0;
        Instantiate(fade);
        entered = true;
    }

    void Update()
    {
        if (entered && fadeStatus == 1)
        {
            entered = false;
            SceneManager.LoadScene(nextScene, LoadSceneMode.Additive);
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(nextScene));
            fadeStatus = 2;
        }
    }
}
