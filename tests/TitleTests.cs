/*
 * Runs the title scene through engine frame steps: the prologue pan with and without D held, the
 * lightning, the menu pause, the player's contact that ends in a save, and the door's fade into
 * the play scene. AfterPrologue loads the title and holds D for 3.1 s, so the tests that use it
 * start with the player in control.
 */
using dns;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
    private static TitleScene AfterPrologue()
    {
        TitleScene scene = LoadTitle();
        Engine.SetKey(KeyCode.D, true);
        Run(3.1f);
        Engine.SetKey(KeyCode.D, false);
        return scene;
    }

    [Fact]
    public void ProloguePansTwelveTimesFasterWithDHeldThenHandsControlToThePlayer()
    {
        TitleScene scene = LoadTitle();
        Image backButton = scene.title.change.GetComponent<Image>();
        Run(Frame);
        Assert.Same(scene.title.change.skip, backButton.sprite);
        Assert.Equal(scene.info.playSize, scene.camera.orthographicSize);
        Engine.SetKey(KeyCode.D, true);
        // Holding D finishes the prologue within 3.1 s: the camera reaches y 0, the back button's
        // sprite changes from skip to back, and the player's animation starts.
        string log = Logs(() => Run(3.1f));

        Assert.Contains("プロローグ完", log);
        Assert.Equal(0, scene.camera.transform.position.y);
        Assert.True(scene.prompt.activeSelf);
        Assert.False(scene.logo.activeSelf);
        Assert.False(scene.info.IsMovie);
        Assert.Same(scene.title.change.back, backButton.sprite);
        OneAnime anime = scene.player.GetComponent<OneAnime>();
        Assert.True(anime.play);
        // Input stays locked while the player's animation plays.
        Assert.True(Info.ctrDont);
        Run(1.1f);
        // 1.1 s later the lock is lifted and the animation component is turned off.
        Assert.False(Info.ctrDont);
        Assert.False(anime.enabled);

        Engine.Reset();
        TitleScene slow = LoadTitle();
        Run(3.1f);
        Assert.False(slow.prompt.activeSelf);
        // Without D, the same 3.1 s leaves the camera between y −1100 and −1090, short of 0, with
        // the prompt hidden.
        Assert.InRange(slow.camera.transform.position.y, -1100, -1090);
    }

    [Fact]
    public void LightningFlashesTheBackdropAndThePikas()
    {
        TitleScene scene = LoadTitle();
        Run(Frame);
        Assert.Same(scene.title.backSprite2, scene.back.sprite);
        Assert.Same(scene.pikas[0].pika, scene.pikas[0].GetComponent<SpriteRenderer>().sprite);
        // The backdrop alternates: the second sprite at first, the first after 0.25 s, the second
        // after 0.2 s more, and the first after a further 0.3 s.
        Run(0.25f);
        Assert.Same(scene.title.backSprite1, scene.back.sprite);
        Assert.Same(scene.pikas[1].normal, scene.pikas[1].GetComponent<SpriteRenderer>().sprite);
        Run(0.2f);
        Assert.Same(scene.title.backSprite2, scene.back.sprite);
        Run(0.3f);
        Assert.Same(scene.title.backSprite1, scene.back.sprite);
    }

    [Fact]
    public void MenuHidesThePromptAndThePausePausesTheMusic()
    {
        TitleScene scene = AfterPrologue();
        AudioSource music = scene.sound.channels[0];

        scene.info.IsMenu = true;
        Run(Frame);
        Assert.Equal(0, Time.timeScale);
        Assert.False(scene.prompt.activeSelf);
        Assert.False(music.isPlaying);

        scene.info.IsMenu = false;
        Run(Frame);
        Assert.True(scene.prompt.activeSelf);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void PlayerContactLiftsTheCameraThenSavesAfterATutorialLoadAndEntersTheDoor()
    {
        // A tutorial load with one left still saves leftMax, not 1, once the contact sequence
        // ends.
        Info.isLoadTutorial = true;
        Info.left = 1;
        TitleScene scene = AfterPrologue();
        Assert.True(NewTitle.autoStartFlag);
        scene.player.id = 7;
        string log = Logs(() => scene.title.gameObject.SendMessage("OnTriggerEnter2D", scene.playerCollider));
        Assert.Contains("♪ Channel0: se1", log);
        Assert.False(scene.player.gameObject.activeSelf);
        Assert.True(scene.logo.activeSelf);
        Assert.True(scene.info.IsMovie);

        Run(8);
        Assert.InRange(scene.camera.transform.position.y, 1100, 1250);
        Assert.False(scene.info.GetFade());

        log = Logs(() => Run(9.1f));
        Assert.Contains("プレイシーンに進む", log);
        // 17.1 s after the contact, the camera settles at y 2332 with the fade on. The save holds
        // the player id of 7 set earlier, and the target is the title scene's name.
        Assert.Equal(2332, scene.camera.transform.position.y);
        Assert.True(scene.info.GetFade());
        Assert.Equal("Title", SceneCtrl.loadSceneName);
        Assert.Equal(Info.leftMax, PlayerPrefs.GetInt("left"));
        Assert.Equal(7, PlayerPrefs.GetInt("playerID"));
        Assert.True(SoundStart.isStopSlotSkip);
    }

    [Fact]
    public void DoorFadesToBlackLoadsTheNextSceneAndUnloadsTheSceneLeft()
    {
        TitleScene title = LoadTitle();
        GameObject playRoot = null;
        // The handler creates an object when a scene loads, so a live playRoot shows the play
        // scene was loaded.
        SceneManager.sceneLoaded += (scene, mode) => playRoot = new GameObject("PlayRoot");
        title.info.DoorTouch(true, title.door);
        title.info.DoorEnter(false);
        Assert.Equal(0, NextSceneVer2.fadeStatus);
        Run(Frame);
        BlackFade fade = Object.FindObjectsOfType<BlackFade>()[0];
        Assert.False(title.sound.channels[0].isPlaying);

        Run(3.1f);
        // After 3.1 s the panel is nearly opaque, the status is 2, and Play is active while Title
        // is still loaded. 2.6 s later Title is unloaded along with its objects.
        Assert.InRange(fade.panel.color.a, 0.98f, 1);
        Assert.Equal(2, NextSceneVer2.fadeStatus);
        Assert.Equal("Play", SceneManager.GetActiveScene().name);
        Assert.True(SceneManager.GetSceneByName("Title").IsValid());

        string log = Logs(() => Run(2.6f));
        Assert.Contains("★解放 UnloadSceneAsync Title", log);
        Assert.False(SceneManager.GetSceneByName("Title").IsValid());
        Assert.True(fade == null && title.title == null && title.door == null);
        // Unity's bool conversion on an object is false once it is destroyed, so this checks that
        // both objects outlive the unload.
        Assert.True(playRoot && title.sound);
    }
}
