/*
 * Tests item drops: an enemy with one drop entry throws it when it dies, and the static chooser
 * picks entries by their rate.
 */
using UnityEngine;
using Xunit;

public class DropTests : GameTest
{
    private static GameObject Item(string name, float rate)
    {
        GameObject item = Engine.Prefab(name);
        item.AddComponent<Rigidbody2D>();
        item.AddComponent<DropRate>().rate = rate;
        return item;
    }

    [Fact]
    public void DyingEnemyThrowsItsDropUpThenItVanishes()
    {
        GameObject obj = Make("Enemy", 40, 20);
        obj.AddComponent<Rigidbody2D>();
        obj.AddComponent<DropItem>().item = new[] { Item("Coin", 100) };
        CharBase enemy = obj.AddComponent<CharBase>();
        enemy.hp = 1;
        obj.SetActive(true);

        enemy.Damage(null, 3, 0, 1, false, 0, 0, true, -1);
        // Index 1 is taken as the coin, with the enemy's body first. The coin starts at the
        // enemy's position with an upward throw of x 0–59 and y 300–399.
        Rigidbody2D coin = Object.FindObjectsOfType<Rigidbody2D>()[1];
        Assert.Equal(new Vector3(40, 20, 0), coin.transform.position);
        Assert.InRange(coin.velocity.x, 0, 59);
        Assert.InRange(coin.velocity.y, 300, 399);
        Run(Frame);
        Assert.True(enemy == null);
        Run(6);
        Assert.True(coin == null);
    }

    [Fact]
    public void ChooseTakesAnItemByItsRateOrNone()
    {
        GameObject rare = Item("Rare", 0);
        GameObject common = Item("Common", 60);
        int none = 0;
        for (int i = 0; i < 200; i++)
        {
            GameObject item = DropRate.Choose2(new[] { rare, common });
            Assert.NotSame(rare, item);
            none += item ? 0 : 1;
        }
        // Reading rates as percentages, the rate-60 item misses about 40% of 200 draws. That is 80
        // expected, within the 50–110 band, and a rate of 100 is always picked.
        Assert.InRange(none, 50, 110);
        GameObject sure = Item("Sure", 100);
        Assert.Same(sure, DropRate.Choose2(new[] { sure, common }));
    }
}
