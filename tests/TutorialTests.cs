using dns;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class TutorialTests : GameTest
{
    [Fact]
    public void StepOpensOnContactPausesAndClosesOnAKeyAfterItsTime()
    {
        TitleScene scene = LoadTitle();
        Tutorial tutorial = scene.tutorial;
        tutorial.isHungry = true;
        tutorial.isSuperCool = true;
        int ended = 0;
        tutorial.eventEnd.AddListener(() => ended++);
        // Title's Start sets the tutorials still to show.
        Run(Frame);

        tutorial.gameObject.SendMessage("OnTriggerEnter2D", scene.playerCollider);
        Assert.True(scene.roll.gameObject.activeSelf);
        Assert.True(scene.player.hungry && scene.info.superCool.isOn);
        Assert.False(scene.info.isTutorial1 || scene.info.isTutorial2);
        Assert.True(scene.info.isTutorial3);
        Assert.False(scene.playerKey.enabled);
        Assert.True(tutorial.mainKey.enabled);
        Assert.Equal(0, Time.timeScale);

        // Too soon: the key does not close it.
        Run(0.5f);
        PressU();
        Assert.True(scene.roll.gameObject.activeSelf);

        Run(1);
        PressU();
        Assert.False(scene.roll.gameObject.activeSelf);
        Assert.True(scene.playerKey.enabled);
        Assert.Equal(1, ended);
        Assert.Equal(1, Time.timeScale);

        // A step runs once.
        tutorial.gameObject.SendMessage("OnTriggerEnter2D", scene.playerCollider);
        Assert.False(scene.roll.gameObject.activeSelf);

        // A later step on the same scroll keeps it open for its own time; the closed step stays closed.
        Tutorial later = Make("TutorialEnemy").AddComponent<Tutorial>();
        later.roll = scene.roll;
        later.mainKey = tutorial.mainKey;
        later.gameObject.SetActive(true);
        later.On();
        Run(0.5f);
        PressU();
        Assert.True(scene.roll.gameObject.activeSelf);
        Assert.False(scene.playerKey.enabled);
        Assert.Equal(1, ended);
    }

    private static void PressU()
    {
        Key2.Down(Key2.Type.u);
        Run(0.1f);
        Key2.Up(Key2.Type.u);
    }
}
