using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: the engine's part for the title scene, at 30 frames a second. What it prints is the
// game's own logs.
const float frame = 1f / 30;
Engine.Reset("Title");
UnityEngine.Random.InitState(1);
// The play scene, when it loads, holds its camera.
SceneManager.sceneLoaded += (scene, mode) =>
{
    GameObject playCamera = new GameObject("Main Camera");
    playCamera.tag = "MainCamera";
    playCamera.AddComponent<Camera>().orthographicSize = 240;
};
TitleScene title = TitleScene.Load();

// D held: the prologue's pan runs 12 times faster. Then the player's own animation hands it control.
Engine.SetKey(KeyCode.D, true);
RunUntil(() => title.prompt.activeSelf, 40);
Engine.SetKey(KeyCode.D, false);
RunUntil(() => !Info.ctrDont, 5);

// The player reaches the menu tutorial: its scroll opens and the game pauses; after 1.4 s a key closes it.
title.tutorial.gameObject.SendMessage("OnTriggerEnter2D", title.playerCollider);
RunUntil(() => false, 2);
Key2.Down(Key2.Type.u);
RunUntil(() => !title.roll.gameObject.activeSelf, 1);
Key2.Up(Key2.Type.u);

// The player reaches the title's trigger: the camera lifts, and the door takes the game to the play scene.
title.title.gameObject.SendMessage("OnTriggerEnter2D", title.playerCollider);
RunUntil(() => !SceneManager.GetSceneByName("Title").IsValid(), 40);
RunUntil(() => false, 1);

static void RunUntil(Func<bool> done, float maxSeconds)
{
    for (float time = 0; time < maxSeconds && !done(); time += frame)
    {
        Engine.Step(frame);
    }
}
