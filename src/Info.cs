using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The play state the scene's scripts share: the input lock, the pause, the tutorial flags, the
/// player, the door being touched and the saved player data.
/// </summary>
public class Info : MonoBehaviour
{
    static public Info main;
    /// <summary>
    /// True while input is locked; Key2.Down obeys it.
    /// </summary>
    static public bool ctrDont;
    static public bool isLoadTutorial;
    static public int left = 3;
    static public int leftMax = 3;

    public Player pc;
    public Toggle superCool;
    public GameObject adsWindow;
    public bool rectMoveFlag;
    // Menu, hunger and enemy tutorials still to show.
    public bool isTutorial1;
    public bool isTutorial2;
    public bool isTutorial3;
    public bool notBoundKeyD;
    public float movieSize = 300;
    public float playSize = 240;

    private bool isMenu;
    private bool isTutorial;
    private bool isWait;
    private float waitCnt;
    private NextSceneVer2 door;

    public bool IsMovie { get; set; }

    // The game is paused while the menu, a tutorial or a wait is up.
    public bool IsMenu { get { return isMenu; } set { isMenu = value; SetPause(); } }
    public bool IsTutorial { get { return isTutorial; } set { isTutorial = value; SetPause(); } }
    public bool IsWait { get { return isWait; } set { isWait = value; SetPause(); } }

    void Awake()
    {
        main = this;
    }

    void Update()
    {
        notBoundKeyD = Input.GetKey(KeyCode.D);
        // Unscaled, so the lock also ends while the game is paused.
        if (ctrDont)
        {
            waitCnt -= Time.unscaledDeltaTime;
            ctrDont = waitCnt > 0;
        }
    }

    void SetPause()
    {
        Time.timeScale = (isMenu || isTutorial || isWait) ? 0 : 1;
    }

    /// <summary>
    /// Locks input for that many seconds; 0 unlocks it.
    /// </summary>
    public void SetWait(float time)
    {
        waitCnt = time;
        ctrDont = time > 0;
    }

    public void SetCameraSize(bool movie)
    {
        Camera.main.orthographicSize = movie ? movieSize : playSize;
    }

    public void DoorTouch(bool touch, NextSceneVer2 next)
    {
        door = touch ? next : null;
    }

    /// <summary>
    /// Enters the door touched; unless keep, it is let go.
    /// </summary>
    public void DoorEnter(bool keep)
    {
        if (door)
        {
            door.Enter();
        }
        if (!keep)
        {
            door = null;
        }
    }

    /// <summary>
    /// True while a scene change's fade is up.
    /// </summary>
    public bool GetFade()
    {
        return FindObjectsOfType<BlackFade>().Length > 0;
    }

    public void SavePlayerData()
    {
        PlayerPrefs.SetInt("left", left);
    }

    public void SavePlayerID()
    {
        PlayerPrefs.SetInt("playerID", pc.id);
    }
}
