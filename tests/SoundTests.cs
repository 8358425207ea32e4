/*
 * Checks which clip plays on which channel by capturing console output: the buttons play on
 * channel 2, and a click plays se5 on channel 3 in the next frame only.
 */
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
    [Fact]
    public void ButtonsAndClicksPlayTheirClipsOnTheirChannels()
    {
        TitleScene scene = LoadTitle();
        ButtonEffect button = new GameObject("Button").AddComponent<ButtonEffect>();
        new GameObject("Clicks").AddComponent<ClickSound>();
        Assert.Equal("♪ Channel2: se4", Logs(button.ClickSound).Trim());
        Assert.Equal("♪ Channel2: se14", Logs(button.ClickSoundPause).Trim());
        Run(Frame);
        Engine.Click(0);
        Assert.Contains("♪ Channel3: se5", Logs(() => Run(Frame)));
        Assert.DoesNotContain("♪ Channel3", Logs(() => Run(Frame)));
    }
}
