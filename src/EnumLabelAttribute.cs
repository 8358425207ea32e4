/*
 * Field-only inspector attribute that stores the member names of an enum type passed to its
 * constructor, exposed through EnumNames.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

/// <summary>
/// インスペクタを拡張する属性を表す仮想クラスです。
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class EnumLabelAttribute : PropertyAttribute 
{
    //================================================================================
    // プロパティ
    //================================================================================

    /// <summary>
    /// 列挙体の要素名の配列を取得します。
    /// </summary>
    public string[] EnumNames { get; private set; }


    //================================================================================
    // コンストラクタ
    //================================================================================

    /// <summary>
    /// インスタンスを初期化します。
    /// </summary>
    /// <param name="enumType"> 要素名を取得する列挙体の型 </param>
    public EnumLabelAttribute(Type enumType) 
    {
        // Enum.GetNames returns the names sorted by their underlying values and throws if the type
        // is null or not an enum.
        EnumNames = Enum.GetNames(enumType);
    }
}
