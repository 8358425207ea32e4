/*
 * Drives the title scene in three stages. First, a prologue pans the camera down to y 0 and makes
 * the background flash. Next, the player plays an intro animation and walks. Finally, when the
 * player reaches this trigger, the camera rises along a curve and the scene hands off through
 * Info.main.DoorTouch. Update advances each stage through flags that Start and OnTriggerEnter2D
 * set. During the prologue it uses unscaled time, so the pan keeps running while the game is
 * paused.
 */
using UnityEngine;
using dns;
using UnityEngine.UI;

public class Title : MonoBehaviour
{

    [SerializeField]
    private AnimationCurve curve;
    public GameObject cam;
    public GameObject back;
    public NextSceneVer2 nextScene;

    private bool prologueFlag = true;
    public Sprite backSprite1;
    public Sprite backSprite2;
    public BackButtonChange change;

    public SpriteRain rain;

    public GameObject[] hideUI;
    private bool camUpFlag;

    private float textSP = 17;

    private float pikaNextCnt;
    private float pikaCnt;
    public float prologueTime = 35;
    public float upTime = 16;
    private float time;

    private bool menuFlag;
    public GameObject prologue;
    public GameObject startTutorial;

    private float prologueCnt;

    public SpritePika[] pikas;

    void Start()
    {
        // A run that loaded the tutorial sets NewTitle.autoStartFlag.
        if(Info.isLoadTutorial)
        {
            NewTitle.autoStartFlag = true;
        }
        print("強制でスーパークール解除");
        Info.main.superCool.isOn = false;
        Info.main.rectMoveFlag = false;
        Info.main.SetWait(0);
        Info.main.isTutorial1 = true;
        Info.main.isTutorial2 = true;
        Info.main.isTutorial3 = true;
        if (prologueFlag)
        {
            change.SetSkip(true);
            Info.main.IsMovie = true;
            Info.main.SetCameraSize(false);
        }
        // The pan keeps the camera's start x and z and moves only y, from its editor value down to
        // 0.
        prologueCamPos = cam.transform.localPosition;
        prologueCamEnd = new Vector3(prologueCamPos.x, 0, prologueCamPos.z);
        Info.main.pc.GetComponent<OneAnime>().waitOneFrame = true;
    }
    void Awake()
    {
    }
    // Update is called once per frame
    void Update()
    {
        float delta;
        if(prologueFlag)
        {
            delta = Time.unscaledDeltaTime;
        }
        else
        {
            delta = Time.deltaTime;
        }
        // time only grows during the camera rise, so sound channel 0 follows pauses only before
        // the rise starts. deltaTimeOld starts at -1, which makes the first frame always apply the
        // pause state.
        if(time == 0)
        {
            if (deltaTimeOld != delta)
            {
                if(delta == 0)
                {
                    Sound.SetPause(0,true);
                }
                else
                {
                    Sound.SetPause(0,false);
                }

            }
        }
        deltaTimeOld = delta;
        prologueCnt += delta;
        if (prologueFlag && prologueCnt > 0)
        {
            if(Info.main.notBoundKeyD)
            {
                // With notBoundKeyD the pan runs 12 times faster; the default 35 seconds then
                // takes about 2.9 seconds.
                prologuePanCnt += delta * 12f;
            }
            else
            {
                prologuePanCnt += delta;
            }
            // Vector3.Lerp clamps its factor to 1, so the camera stays at the end point for the
            // extra second below.
            cam.transform.localPosition = Vector3.Lerp(prologueCamPos, prologueCamEnd, prologuePanCnt/prologueTime);
            // The prologue ends one second after the pan completes, at 36 seconds with the default
            // prologueTime. Ending it starts the player animation, blocks input for that
            // animation's length through SetWait, and hides hideUI.
            if(prologuePanCnt > prologueTime + 1)
            {
                prologueFlag = false;
                float cnt = Info.main.pc.GetComponent<OneAnime>().animeTime;
                Info.main.pc.GetComponent<OneAnime>().play = true;
                Info.main.SetWait(cnt);
                Info.main.IsMovie = false;
                Info.main.SetCameraSize(false);
                print("プロローグ完");
                change.SetSkip(false);
                startTutorial.SetActive(true);
                foreach(GameObject obj in hideUI)
                {
                    obj.SetActive(false);
                }
            }
            // Once set, pikaFlag stays on, so background flashes continue after the prologue.
            pikaFlag = true;
        }
        if (Info.main.pc.GetComponent<OneAnime>().finish)
        {
            Info.main.pc.GetComponent<OneAnime>().enabled = false;
        }

        if (menuFlag)
        {
            // After a loaded tutorial, lives are refilled to Info.leftMax and player data is saved
            // before the scene changes.
            if(Info.isLoadTutorial)
            {
                Debug.LogWarning("チュートリアル終わった保存キャラ情報");
                Info.left = Info.leftMax;
                Info.main.SavePlayerData();
                Info.main.SavePlayerID();
                SoundStart.isStopSlotSkip = true;
            }
            else
            {
                Info.main.IsMovie = false;
            }
            Info.main.DoorTouch(true, nextScene);
            Info.main.DoorEnter(false);
            menuFlag = false;
        }
        // startTutorial is toggled only when IsMenu changes, and it stays hidden while the menu is
        // open.
        if(Info.main.IsMenu != menuOld)
        {
            if(Info.main.IsMenu)
            {
                startTutorial.SetActive(false);
            }
            else
            {
                startTutorial.SetActive(true);
            }
        }
        menuOld = Info.main.IsMenu;
        if (camUpFlag)
        {
            Frame.SetFrameState(Frame.FrameState.cool, true);
            float d = curve.Evaluate (time / upTime);
            // The curve output moves the camera y from 0 to 2332; Mathf.Lerp clamps the factor, so
            // values past the curve's end stop at 2332.
            cam.transform.localPosition = new Vector3 (cam.transform.localPosition.x, Mathf.Lerp (0, 2332, d), cam.transform.localPosition.z);
            time += Time.unscaledDeltaTime;
            // The rise finishes at upTime + 1 (17 seconds by default). The menuFlag block sits
            // earlier in Update, so the scene change happens on the next frame.
            if (time > (upTime + 1))
            {
                menuFlag = true;
                print ("プレイシーンに進む");
                camUpFlag = false;
            }
        }

        if(pikaFlag)
        {
            // pikaNextCnt starts at 0, so the first flash fires on the first frame with a positive
            // delta.
            pikaNextCnt -= delta;
            if(pikaNextCnt<0)
            {
                Pika();
            }
            pikaCnt += delta;
            // Every frame the chain is re-run from the outside in, and the deepest passed
            // threshold wins. The result is on for 0–0.2 s, off until 0.4, on until 0.5, off until
            // 0.6, on until 0.7, then off until the next Pika call.
            if(pikaCnt > 0.2)
            {
                back.GetComponent<SpriteRenderer>().sprite = backSprite1;
                SetPika(false);
                if (pikaCnt > 0.4)
                {
                    back.GetComponent<SpriteRenderer>().sprite = backSprite2;
                    SetPika(true);
                    if (pikaCnt > 0.5)
                    {
                        back.GetComponent<SpriteRenderer>().sprite = backSprite1;
                        SetPika(false);
                        if (pikaCnt > 0.6)
                        {
                            back.GetComponent<SpriteRenderer>().sprite = backSprite2;
                            SetPika(true);
                            if (pikaCnt > 0.7)
                            {
                                back.GetComponent<SpriteRenderer>().sprite = backSprite1;
                                SetPika(false);
                            }
                        }
                    }
                }
            }
        }
    }

    public void SetPika(bool flag)
    {
        foreach (SpritePika pika in pikas)
        {
            pika.SetPika(flag);
        }
    }

    void FixedUpdate()
    {
    }

    void Pika()
    {
        back.GetComponent<SpriteRenderer>().sprite = backSprite2;
        SetPika(true);
        pikaCnt = 0;
        Sound.Play (9,2,false);
        if(camUpFlag)
        {
            // Random.Range with ints excludes the max. Flashes therefore repeat every 1–3 seconds
            // during the rise and every 7–9 seconds otherwise.
            pikaNextCnt = 1 + Random.Range(0,3);
        }
        else
        {
            pikaNextCnt = 1 + Random.Range(6, 9);
        }


    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag != "Player")
        {
            return;
        }
        // The player is deactivated, and the camera rise, an immediate flash, and the re-shown
        // hideUI elements mark the start of the ending sequence.
        other.gameObject.SetActive (false);
        Sound.Play (1,0,false);
        camUpFlag = true;
        Pika();
        Info.main.IsMovie = true;
        Info.main.SetCameraSize(false);
        foreach(GameObject ui in hideUI)
        {
            ui.SetActive(true);
        }
        Player.debugSPRate = false;
        Frame.SetFrameState(Frame.FrameState.cool, true);
    }
    float deltaTimeOld = -1;
    private Vector3 prologueCamPos;
    private Vector3 prologueCamEnd;
    private float prologuePanCnt;
    private bool pikaFlag;
    private bool menuOld;
}
