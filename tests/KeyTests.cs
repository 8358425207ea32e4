/*
 * Tests the key input component, driven by the static Down and Up calls and stepped frame by
 * frame. It covers single presses and repeats, index moves that clamp or wrap, the input lock, and
 * leaving one instance enabled.
 */
using UnityEngine;
using Xunit;

public class KeyTests : GameTest
{
    private static Key2 Key(string name)
    {
        Key2 key = new GameObject(name).AddComponent<Key2>();
        // One frame lets the new component run its start-up before it is used.
        Run(Frame);
        return key;
    }

    private static int PressesWhileHeld(Key2 key, float seconds)
    {
        int presses = 0;
        Key2.Down(Key2.Type.r);
        // One second is about sixty frames, and each frame where GetKeyR reports a press counts
        // once.
        for (int i = 0; i < seconds / Frame; i++)
        {
            Engine.Step(Frame);
            presses += key.GetKeyR() ? 1 : 0;
        }
        Key2.Up(Key2.Type.r);
        Run(Frame);
        return presses;
    }

    [Fact]
    public void KeyGivesOnePressAPushAndRepeatsAfterTheWaitWhereAllowed()
    {
        Key2 key = Key("Key");
        Assert.Equal(1, PressesWhileHeld(key, 1));
        key.isNoPPP_R = false;
        // With repeats allowed, a one-second hold gives the first press plus two repeats.
        Assert.Equal(3, PressesWhileHeld(key, 1));
    }

    [Fact]
    public void MoveIndexClampsOrWraps()
    {
        Key2 key = Key("Key");
        int index = 2;
        Key2.Down(Key2.Type.r);
        Run(Frame);
        // MoveIndex returns true even when the index is clamped: 2 with a count of 3 stays 2,
        // while with wrapping it rolls to 0.
        Assert.True(key.MoveIndex(ref index, 3));
        Assert.Equal(2, index);
        index = 2;
        Assert.True(key.MoveIndex(ref index, 3, true));
        Assert.Equal(0, index);
        index = -1;
        // With wrapping, −1 becomes the last index of 5, which is 4. Without wrapping it clamps to
        // 0.
        key.IndexMinMax(ref index, 5, true);
        Assert.Equal(4, index);
        index = -1;
        key.IndexMinMax(ref index, 5);
        Assert.Equal(0, index);
        // Just after enabling, input waits for every key to be let go.
        key.enabled = false;
        key.enabled = true;
        Run(Frame);
        Assert.False(key.MoveIndex(ref index, 5));
    }

    [Fact]
    public void PressesWaitForTheInputLockAndInitKeyLetsGo()
    {
        Info info = new GameObject("Info").AddComponent<Info>();
        Key2 key = Key("Key");
        info.SetWait(0.5f);
        Key2.Down(Key2.Type.u);
        Run(Frame);
        Assert.False(key.GetKeyU());
        Run(0.5f);
        Key2.Down(Key2.Type.u);
        Run(Frame);
        Assert.True(key.GetKeyU());
        Key2.InitKey();
        Run(Frame);
        Assert.False(key.keyPush[0]);
    }

    [Fact]
    public void SetEnableLeavesOnlyTheMainKeyEnabled()
    {
        Key2 main = Key("Main");
        Key2 other = Key("Other");
        Key2.SetEnable(main, false);
        Assert.False(other.enabled);
        Assert.Equal(new[] { main }, Key2.GetEnable());
    }
}
