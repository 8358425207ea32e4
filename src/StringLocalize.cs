/*
 * Holds a serialized main string plus per-language entries. GetText returns mainText unless the
 * shared static flag none is true; in that case the text of a Japanese entry replaces it.
 */
using UnityEngine;


[System.Serializable]
public class StringLocalize {

    public static bool none = false;
    [TextAreaAttribute(3, 10)]
    public string mainText;
    private string[] language = {"Japanese"};

    [System.Serializable]
    public class SettingLanguage {
        [TextAreaAttribute(3,10)]
        public string text;
        public SystemLanguage systemLanguage = SystemLanguage.Japanese;
    }
    public SettingLanguage[] settingLanguage = new SettingLanguage[1];

    public StringLocalize (){
      settingLanguage = new SettingLanguage[1];
      settingLanguage [0] = new SettingLanguage ();
    }
    
    public string GetText(){
        string str = mainText;
        if (!none)
            return str;

       // If several entries are Japanese, the last one wins. If none match, mainText is returned
       // unchanged.
       foreach (SettingLanguage setting in settingLanguage) {
            if (setting.systemLanguage == SystemLanguage.Japanese) {
                str = setting.text;
            }
        }   

        return str;
    }
}
