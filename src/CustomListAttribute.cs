/// <summary>
/// インスペクター上で文字列の配列を選択式にする
/// </summary>
using UnityEngine;

/// <summary>
/// 使い方 CustomListList<文字列格納したいString型変数> = {};」
/// </summary>
public class CustomListAttribute : PropertyAttribute
{    
    /// <summary>
    /// Each construction of the attribute writes a warning to the console.
    /// </summary>
    public CustomListAttribute()
    {
        Debug.LogWarning("Warning");
    }
}

public class CustomList1Attribute : PropertyAttribute
{
    /// <summary>
    /// Like the attribute above, each construction logs a warning.
    /// </summary>
    public CustomList1Attribute()
    {
        Debug.LogWarning("Warning");
    }
}
