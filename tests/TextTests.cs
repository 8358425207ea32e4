/*
 * Tests the localisation component filling its Text on enable, using the main text unless
 * StringLocalize.none is set and the first language entry otherwise. It also tests two editor
 * attributes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TextTests : GameTest
{
    [Fact]
    public void TextLocalizeFillsItsTextWhenEnabled()
    {
        GameObject obj = Make("Label");
        Text text = obj.AddComponent<Text>();
        TextLocalize localize = obj.AddComponent<TextLocalize>();
        localize.text = new StringLocalize { mainText = "はじめる" };
        localize.text.settingLanguage[0].text = "日本語";
        obj.SetActive(true);
        Assert.Equal("はじめる", text.text);

        StringLocalize.none = true;
        localize.enabled = false;
        // Disabling and re-enabling runs the fill again with the new setting.
        localize.enabled = true;
        Assert.Equal("日本語", text.text);
    }

    [Fact]
    public void AttributesGiveTheEnumsNamesAndWarnOfTheList()
    {
        Assert.Equal(new[] { "Melee", "Throw", "Bow", "Magic", "Magic2", "Throw2" }, new EnumLabelAttribute(typeof(Weapons.type)).EnumNames);
        Assert.Contains("Warning", Logs(() => new CustomListAttribute()));
    }
}
