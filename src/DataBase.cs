using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's settings and tables: ad ids, weapon speed and bullet offsets, texts, items and the
/// sprite sheets.
/// </summary>
public static class DataBase
{
    /// <summary>
    /// 0: the commercial ids below; anything else: the ad plug-in's test ids.
    /// </summary>
    public static int baseAdsFlag = 1;
    // The commercial ids are not known here.
    public static string baseAppID_and = "";
    public static string baseAdsInterstitial1 = "";
    public static string baseAdsInterstitial2 = "";
    public static string baseAdsReward1 = "";
    public static string baseAdsReward2 = "";
    public static string baseAdsBanner = "";
    public static int baseDebugOther = 1;

    /// <summary>
    /// Weapon frames a second for an attack speed of 1.
    /// </summary>
    public static float baseWeaponSP = 100;
    // Where each kind of ranged weapon's bullet leaves, from the weapon.
    public static Vector3 baseBulletMagic = new Vector3(8, 8, 0);
    public static Vector3 baseBulletMagic2 = new Vector3(8, 8, 0);
    public static Vector3 baseBulletThrow2 = new Vector3(12, 4, 0);
    public static Vector3 baseBulletThrow = new Vector3(12, 8, 0);
    public static Vector3 baseBulletBow = new Vector3(16, 0, 0);

    public class DataText
    {
        public StringLocalize text = new StringLocalize();
    }

    public static Dictionary<int, DataText> dataText = new Dictionary<int, DataText>
    {
        { 1400, Text("広告を読み込んでいます… [timer]秒") },
        { 1401, Text("閉じる") },
    };

    static DataText Text(string text)
    {
        DataText data = new DataText();
        data.text.mainText = text;
        return data;
    }

    public class DataItem
    {
        public int weaponType;
        public int powerMin;
        public int powerMax;
        public float spRate;
        public float knockBackRate;
        /// <summary>
        /// The weapon's frames on its sheet; -1 takes its bullet's frames.
        /// </summary>
        public int weaponSpriteID;
        public int bulletID;

        public DataItem(Weapons.type weaponType, int powerMin, int powerMax, float spRate, float knockBackRate, int weaponSpriteID, int bulletID)
        {
            this.weaponType = (int)weaponType;
            this.powerMin = powerMin;
            this.powerMax = powerMax;
            this.spRate = spRate;
            this.knockBackRate = knockBackRate;
            this.weaponSpriteID = weaponSpriteID;
            this.bulletID = bulletID;
        }
    }

    public static DataItem[] dataItem =
    {
        new DataItem(Weapons.type.Melee, 5, 8, 0.2f, 1f, 0, 0),
        new DataItem(Weapons.type.Throw, 3, 5, 0.15f, 0.5f, 1, 1),
        new DataItem(Weapons.type.Bow, 4, 6, 0.1f, 0.5f, 0, 2),
        new DataItem(Weapons.type.Magic, 6, 9, 0.1f, 0.2f, 2, 3),
        new DataItem(Weapons.type.Magic2, 7, 10, 0.1f, 0.2f, 3, 4),
        new DataItem(Weapons.type.Throw2, 8, 12, 0.12f, 0.3f, -1, 5),
    };

    /// <summary>
    /// The bullets' sheet; 2 holds the weapons (4 frames each) and 3 the bows (5 each).
    /// </summary>
    public const int sheetBullet = 4;
    static Dictionary<int, int> sheetFrames = new Dictionary<int, int> { { 2, 16 }, { 3, 5 }, { sheetBullet, 18 } };
    static Dictionary<int, Sprite[]> sheets = new Dictionary<int, Sprite[]>();

    /// <summary>
    /// Frame index of a sheet, cut from a blank placeholder sheet of 32 x 32 frames in a row.
    /// </summary>
    public static Sprite GetSprite(int sheet, int index)
    {
        if (!sheets.ContainsKey(sheet))
        {
            Texture2D texture = new Texture2D(32 * sheetFrames[sheet], 32);
            texture.name = "sheet" + sheet;
            sheets[sheet] = new Sprite[sheetFrames[sheet]];
            for (int i = 0; i < sheets[sheet].Length; i++)
            {
                sheets[sheet][i] = Sprite.Create(texture, new Rect(32 * i, 0, 32, 32), new Vector2(0.5f, 0.5f), 1);
            }
        }
        return sheets[sheet][index];
    }

    /// <summary>
    /// The item's power range raised by min and max; its speed and knockback as percentages
    /// (100 is the item's own) raised by itemSp and knock.
    /// </summary>
    public static void GetWeaponPower(int tempID, int min, int max, int itemSp, int knock, ref int newmin, ref int newmax, ref float newsp, ref float newknock)
    {
        DataItem item = dataItem[tempID];
        newmin = item.powerMin + min;
        newmax = item.powerMax + max;
        newsp = 100 * item.spRate + itemSp;
        newknock = 100 * item.knockBackRate + knock;
    }
}
