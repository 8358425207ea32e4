/*
 * Tests rain that spawns in rows of three, splashes below the ground and stops when its flag is
 * cleared. It also tests a four-frame animation that holds its first frame until played and stops
 * on its last.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpriteTests : GameTest
{
    [Fact]
    public void RainFallsInRowsOfThreeAndSplashesBelowTheGround()
    {
        GameObject obj = Make("Rain");
        obj.AddComponent<SpriteRenderer>().sprite = TitleScene.Blank("rain", 50, 100);
        SpriteRain rain = obj.AddComponent<SpriteRain>();
        rain.sp = new Vector3(0, -200, 0);
        rain.rain = Engine.Prefab("Drop");
        rain.rain.AddComponent<SpriteRenderer>();
        rain.effectDrop = Engine.Prefab("Splash");
        rain.effectDrop.AddComponent<ParticleSystem>().main.duration = 0.1f;
        rain.effectDrop.GetComponent<ParticleSystem>().main.startLifetimeMultiplier = 0.1f;
        obj.SetActive(true);

        Run(Frame);
        // The 50 × 100 sprite sets the spacing: drops sit at x 0, 50 and 100, rows are 100 apart,
        // and two rows make the six drops.
        float[] rows = Drops().Select(d => d.y).Distinct().ToArray();
        Assert.Equal(6, Drops().Length);
        Assert.Equal(100, rows[1] - rows[0], 3);
        Assert.Equal(new float[] { 0, 50, 100 }, Drops().Take(3).Select(d => d.x));

        Run(0.3f);
        int splashes = Object.FindObjectsOfType<ParticleSystem>().Length;
        // The splash count is only checked to be a positive multiple of eight.
        Assert.True(splashes > 0 && splashes % 8 == 0);

        // By 0.7 s a third row has come in and the first has fallen out.
        Run(0.4f);
        Assert.Equal(6, Drops().Length);
        Assert.All(Drops(), d => Assert.InRange(d.y, -100, 100));
        Assert.Contains(Drops(), d => d.y > 0);

        rain.rainFlag = false;
        Run(1.5f);
        Assert.Empty(Drops());
        // The short duration and lifetime given to the splash prefab let every splash end within
        // the 1.5 s.
        Assert.Empty(Object.FindObjectsOfType<ParticleSystem>());
    }

    private static Vector3[] Drops()
    {
        return Object.FindObjectsOfType<Transform>().Where(t => t.name == "Drop(Clone)").Select(t => t.position).ToArray();
    }

    [Fact]
    public void OneAnimeShowsEachFrameForItsShareThenStops()
    {
        GameObject obj = Make("Anime");
        SpriteRenderer renderer = obj.AddComponent<SpriteRenderer>();
        OneAnime anime = obj.AddComponent<OneAnime>();
        anime.breakAnime = new[] { TitleScene.Blank("0"), TitleScene.Blank("1"), TitleScene.Blank("2"), TitleScene.Blank("3") };
        anime.waitOneFrame = true;
        obj.SetActive(true);
        Run(Frame);
        Assert.Same(anime.breakAnime[0], renderer.sprite);

        anime.play = true;
        Run(0.6f);
        // The timings fit a quarter second per frame: 0.6 s falls in the third quarter, index 2,
        // and by 1.05 s the animation has finished on index 3.
        Assert.Same(anime.breakAnime[2], renderer.sprite);
        Run(0.45f);
        Assert.True(anime.finish);
        Assert.Same(anime.breakAnime[3], renderer.sprite);
    }
}
