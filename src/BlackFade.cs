/*
 * Fades a full-screen panel to black and back, following the phase held in
 * NextSceneVer2.fadeStatus, and survives scene loads meanwhile. When the fade-out ends, it
 * destroys itself and unloads the scene named by SceneCtrl.loadSceneName at Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[DefaultExecutionOrderAttribute(1000)]
public class BlackFade : MonoBehaviour
{
    public Image panel;
    float cnt, alpha;
    string sceneName;
    float time0;
    /// <summary>
    /// Alpha units per second on a 0–255 scale; at 100, a full fade takes 2.55 seconds.
    /// </summary>
    public float fadeSP = 100f;

    //fadeStatusの3つの状態
    //0---フェード中 色を黒くしていく処理
    //1---画面が完全に真っ黒になり、フェード完了
    //2---フェードアウト 色を透明にしていく処理

    void Awake()
    {
        print("BlackFade Awake");
        Sound.Stop(0);
    }

    void Start()
    {
        sceneName = SceneCtrl.loadSceneName;
        print("読みこんだシーン" + sceneName);

        DontDestroyOnLoad(this);

        // Status 2 at Start begins fully black; otherwise alpha starts at 0.
        if (NextSceneVer2.fadeStatus == 2)
        {
            alpha = 255;
        }
        time0 = Time.realtimeSinceStartup;

        SetColor();
    }

    void Update()
    {
        if (!UnityEngine.Rendering.SplashScreen.isFinished)
        {
            print("UnityLogo");
            return;
        }
        cnt = Time.realtimeSinceStartup - time0;
        if (cnt < 0.5f)
        {
            return;
        }


        //フェード中
        if (NextSceneVer2.fadeStatus == 0)
        {
            SetColor();
            // The check runs before the increment, so the status becomes 1 on the frame after
            // alpha reaches 255.
            if (alpha >= 255)
            {
                NextSceneVer2.fadeStatus = 1;
            }

            alpha += Time.unscaledDeltaTime * fadeSP;

            //念のため、255以上
            if (alpha > 255)
            {
                alpha = 255;
            }
        }

        //フェードアウト
        if (NextSceneVer2.fadeStatus == 2)
        {
            SetColor();
            if (alpha <= 0)
            {
                //フェードのキャンバスのオブジェクトの破棄
                print("フェード破棄");
                Destroy(gameObject);
                // The unload runs only if that scene is still loaded.
                if (SceneManager.GetSceneByName(sceneName).IsValid())
                {
                    print("★解放 UnloadSceneAsync " + sceneName);
                    SceneManager.UnloadSceneAsync(sceneName);
                }
            }
            alpha -= Time.unscaledDeltaTime * fadeSP;
            if (alpha < 0) alpha = 0;
        }
    }

    void SetColor()
    {
        // Keeps the panel's RGB and replaces only the alpha with the current alpha as a byte.
        panel.color = new Color32((byte)(255 * panel.color.r), (byte)(255 * panel.color.g), (byte)(255 * panel.color.b), (byte)alpha);
    }
}
