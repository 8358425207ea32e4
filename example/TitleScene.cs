/*
 * Builds the title scene's object graph in code, then switches it on. Build creates each object
 * through Make, adds the game's components and wires their fields to one another; Make records
 * every parentless object in roots and leaves it inactive, so no root's components wake before the
 * whole graph is wired. Load then activates the roots in creation order and starts channel 0's
 * music. Edge makes bare positioned objects whose transforms bound CameraClamp, and the private
 * curve on Title is set through reflection.
 */
using System.Collections.Generic;
using System.Reflection;
using dns;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The title scene as a scene load makes it: its objects from the game's classes, their fields set
/// as the scene sets them, blank placeholder art and sounds; then every object is activated.
/// </summary>
public class TitleScene
{
    public Sound sound;
    public Info info;
    public Camera camera;
    public Player player;
    public CircleCollider2D playerCollider;
    public Key2 playerKey;
    public SpriteRenderer back;
    public SpritePika[] pikas;
    public GameObject logo;
    public GameObject prompt;
    public Tutorial tutorial;
    public Roll2 roll;
    public NextSceneVer2 door;
    public Title title;
    /// <summary>
    /// Every parentless object from Make, in creation order; Load activates them in this order, so
    /// the Sound object comes first and Title last.
    /// </summary>
    private List<GameObject> roots = new List<GameObject>();

    public static TitleScene Load()
    {
        TitleScene scene = new TitleScene();
        scene.Build();
        foreach (GameObject obj in scene.roots)
        {
            obj.SetActive(true);
        }
        // The music channel plays on awake.
        scene.sound.channels[0].Play();
        return scene;
    }

    /// <summary>
    /// The sprite covers the whole texture with a centred pivot at one pixel per world unit, so a
    /// 1024 x 768 sprite spans 1024 by 768 units; it takes the name given here.
    /// </summary>
    public static Sprite Blank(string name, int width = 32, int height = 32)
    {
        return Sprite.Create(new Texture2D(width, height) { name = name }, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f), 1);
    }

    /// <summary>
    /// A root stays inactive until the whole scene is built.
    /// </summary>
    private GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject obj = new GameObject(name);
        if (parent == null)
        {
            roots.Add(obj);
        }
        else
        {
            // Passing false keeps the new object's local position, rotation and scale as they are
            // rather than preserving its world placement.
            obj.transform.SetParent(parent.transform, false);
        }
        // A root is always left inactive here, whatever active says; a child follows active.
        // Make("StartTutorial", canvas, false) therefore stays hidden even after Load activates
        // Canvas.
        obj.SetActive(active && parent != null);
        return obj;
    }

    private Transform Edge(string name, float x, float y)
    {
        // An edge has no parent, so it joins roots and is activated by Load like any other root.
        GameObject edge = Make(name);
        edge.transform.position = new Vector3(x, y, 0);
        return edge.transform;
    }

    private void Build()
    {
        GameObject soundObject = Make("Sound");
        sound = soundObject.AddComponent<Sound>();
        sound.clips = new AudioClip[15];
        for (int i = 0; i < sound.clips.Length; i++)
        {
            // Fifteen clips, named se0 to se14, each one sample long at 44100 Hz.
            sound.clips[i] = AudioClip.Create("se" + i, 1, 1, 44100, false);
        }
        sound.channels = new AudioSource[4];
        for (int i = 0; i < sound.channels.Length; i++)
        {
            // Channels are children of the Sound object, so they are active as soon as made;
            // AudioSource's log lines use these names.
            sound.channels[i] = Make("Channel" + i, soundObject).AddComponent<AudioSource>();
        }
        sound.channels[0].clip = sound.clips[0];

        GameObject cameraObject = Make("Main Camera");
        cameraObject.tag = "MainCamera";
        // The camera starts 1000 units below the player at y -200, and at z -10.
        cameraObject.transform.position = new Vector3(0, -1200, -10);
        camera = cameraObject.AddComponent<Camera>();
        camera.orthographicSize = 240;
        // Title moves this camera itself, so CameraControl follows neither axis.
        cameraObject.AddComponent<CameraControl>();
        CameraClamp clamp = cameraObject.AddComponent<CameraClamp>();
        clamp.offsetDownW = 1;
        clamp.top = Edge("StageTop", 0, 3000);
        clamp.down = Edge("StageDown", 0, -3000);
        clamp.left = Edge("StageLeft", -2000, 0);
        clamp.right = Edge("StageRight", 2000, 0);

        GameObject canvas = Make("Canvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasCameraSet>();
        logo = Make("TitleLogo", canvas);
        // Hidden at first; Title receives it as startTutorial.
        prompt = Make("StartTutorial", canvas, false);
        BackButtonChange change = Make("BackButton", canvas).AddComponent<BackButtonChange>();
        change.gameObject.AddComponent<Image>();
        change.back = Blank("back");
        change.skip = Blank("skip");
        Frame frame = Make("Frame", canvas).AddComponent<Frame>();
        // Frame indexes looks by (int)FrameState, so slot 0 is the cool look, which starts hidden.
        frame.looks = new[] { Make("CoolFrame", frame.gameObject, false) };

        GameObject pc = Make("Player");
        pc.tag = "Player";
        pc.transform.position = new Vector3(0, -200, 0);
        player = pc.AddComponent<Player>();
        pc.AddComponent<SpriteRenderer>();
        pc.AddComponent<Rigidbody2D>();
        playerCollider = pc.AddComponent<CircleCollider2D>();
        OneAnime anime = pc.AddComponent<OneAnime>();
        anime.breakAnime = new[] { Blank("wake0"), Blank("wake1"), Blank("wake2"), Blank("wake3") };
        playerKey = pc.AddComponent<Key2>();

        info = Make("Info").AddComponent<Info>();
        info.pc = player;
        info.superCool = Make("SuperCool", canvas).AddComponent<Toggle>();
        info.adsWindow = Make("AdsWindow", canvas, false);

        back = Make("Back").AddComponent<SpriteRenderer>();
        Sprite backSprite1 = Blank("backDark", 1024, 768);
        Sprite backSprite2 = Blank("backLit", 1024, 768);
        // The dark sprite shows first; Title receives both sprites as backSprite1 and backSprite2.
        back.sprite = backSprite1;
        pikas = new SpritePika[2];
        for (int i = 0; i < pikas.Length; i++)
        {
            GameObject obj = Make("Pika" + i);
            obj.AddComponent<SpriteRenderer>();
            pikas[i] = obj.AddComponent<SpritePika>();
            pikas[i].normal = Blank("tree");
            pikas[i].pika = Blank("treeLit");
        }

        GameObject rainObject = Make("Rain");
        rainObject.transform.position = new Vector3(0, 300, 0);
        rainObject.AddComponent<SpriteRenderer>().sprite = Blank("rain", 64, 128);
        SpriteRain rain = rainObject.AddComponent<SpriteRain>();
        rain.sp = new Vector3(60, -600, 0);
        rain.rain = Engine.Prefab("RainDrop");
        rain.rain.AddComponent<SpriteRenderer>().sprite = Blank("rain", 64, 128);
        rain.effectDrop = Engine.Prefab("Splash");
        ParticleSystem splash = rain.effectDrop.AddComponent<ParticleSystem>();
        // Each splash lasts 0.3 s instead of the module's default of 5.
        splash.main.duration = 0.3f;
        splash.main.startLifetimeMultiplier = 0.3f;

        tutorial = Make("TutorialMenu").AddComponent<Tutorial>();
        tutorial.isMenu = true;
        tutorial.eventEnd = new UnityEvent();
        GameObject scroll = Make("Scroll", canvas, false);
        // Scroll carries both the tutorial's Key2 and the Roll2. Roll2.SetRoll switches this
        // object on and off, so closing the scroll also deactivates that Key2. It starts inactive.
        tutorial.mainKey = scroll.AddComponent<Key2>();
        roll = scroll.AddComponent<Roll2>();
        tutorial.roll = roll;

        door = Make("Door").AddComponent<NextSceneVer2>();
        // NextSceneVer2 loads this scene additively once the fade reports black (fadeStatus 1).
        door.nextScene = "Play";
        GameObject fade = Engine.Prefab("BlackFade");
        Image panel = fade.AddComponent<Image>();
        // The fade panel starts fully transparent (alpha 0).
        panel.color = new Color(0, 0, 0, 0);
        door.fade = fade.AddComponent<BlackFade>();
        door.fade.panel = panel;

        title = Make("Title").AddComponent<Title>();
        title.gameObject.AddComponent<CircleCollider2D>();
        // curve is a non-public instance field, so reflection sets it. If the field were renamed,
        // GetField would return null and the SetValue call would throw NullReferenceException.
        typeof(Title).GetField("curve", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(title, AnimationCurve.Linear(0, 0, 1, 1));
        title.cam = cameraObject;
        title.back = back.gameObject;
        title.nextScene = door;
        title.backSprite1 = backSprite1;
        title.backSprite2 = backSprite2;
        title.change = change;
        title.rain = rain;
        // Only the logo is in hideUI.
        title.hideUI = new[] { logo };
        title.prologue = Make("Prologue", canvas);
        title.startTutorial = prompt;
        title.pikas = pikas;
    }
}
