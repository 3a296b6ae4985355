/*
 * Parses text into enums, int arrays, layer masks, tuples and vectors. The tuple and vector
 * parsers first strip parentheses and the word "Vector3", then split on commas and convert each
 * part, so strings like "(1.5, 2)" or a Vector3's printed form can be read back. ToLayerMask
 * chains ToIntArray into the int-array ToLayerMask.
 */
using System.Linq;
using System;
using UnityEngine;

/// <summary>
/// 字符串拓展
/// </summary>
public static class StringExtension
{
    // 解析枚举
    public static bool TryParseEnum<TEnum>(this string value, out TEnum result) where TEnum : struct
    {
        // The match is case-insensitive. Numeric text like "7" parses but is rejected unless the
        // enum declares that value.
        if (Enum.TryParse<TEnum>(value, true, out result) && Enum.IsDefined(typeof(TEnum), result))
        {
            return true;
        }
        result = default;
        return false;
    }
    // 字符串转化为数组
    public static int[] ToIntArray(this string value, char splict = ',')
    {
        // int.Parse allows surrounding spaces, so "1, 2" gives {1, 2}. An empty string splits to
        // one empty item and throws FormatException.
        return value.Split(splict).Select(int.Parse).ToArray();
    }
    // 数组转化为图层
    public static LayerMask ToLayerMask(this string layerArraystring)
    {
        // For example, "0,8" gives {0, 8} and then the mask 257.
        return layerArraystring.ToIntArray().ToLayerMask();
    }
    // 转元组
    public static (T, M) ConvertStringToTuple<T, M>(this string input)
    where T : IConvertible
    where M : IConvertible
    {
        // A null or empty input throws ArgumentException before any parsing.
        if (string.IsNullOrEmpty(input))
        {
            throw new ArgumentException("Input string is null or empty.");
        }

        // For example, "Vector3(1, 2)" becomes "1, 2" after the removals.
        input = input.Replace("(", "").Replace(")", "").Replace("Vector3", "");

        string[] elements = input.Split(',');

        // The part count must equal the tuple size exactly, so "(1,2,3)" throws here.
        if (elements.Length != 2)
        {
            throw new ArgumentException("Input string is not in the correct format.");
        }

        // InvariantCulture makes '.' the decimal mark on any locale. "(3, 0.5)" read as (int,
        // float) gives (3, 0.5f), and unconvertible text throws from Convert.ChangeType.
        T firstElement = (T)Convert.ChangeType(elements[0].Trim(), typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        M secondElement = (M)Convert.ChangeType(elements[1].Trim(), typeof(M), System.Globalization.CultureInfo.InvariantCulture);

        return (firstElement, secondElement);
    }

    public static (T, M, K) ConvertStringToTuple<T, M, K>(this string input)
    where T : IConvertible
    where M : IConvertible
    where K : IConvertible
    {
        if (string.IsNullOrEmpty(input))
        {
            throw new ArgumentException("Input string is null or empty.");
        }

        input = input.Replace("(", "").Replace(")", "").Replace("Vector3", "");

        string[] elements = input.Split(',');

        // Same steps as the two-part form, but exactly three parts are required.
        if (elements.Length != 3)
        {
            throw new ArgumentException("Input string is not in the correct format.");
        }

        T firstElement = (T)Convert.ChangeType(elements[0].Trim(), typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        M secondElement = (M)Convert.ChangeType(elements[1].Trim(), typeof(M), System.Globalization.CultureInfo.InvariantCulture);
        K thirdElement = (K)Convert.ChangeType(elements[2].Trim(), typeof(K), System.Globalization.CultureInfo.InvariantCulture);

        return (firstElement, secondElement, thirdElement);
    }

    public static (T, M, K, J) ConvertStringToTuple<T, M, K, J>(this string input)
    where T : IConvertible
    where M : IConvertible
    where K : IConvertible
    {
        if (string.IsNullOrEmpty(input))
        {
            throw new ArgumentException("Input string is null or empty.");
        }

        input = input.Replace("(", "").Replace(")", "").Replace("Vector3", "");

        string[] elements = input.Split(',');

        // Exactly four parts are required, e.g. "(1, 2, 3, 4)".
        if (elements.Length != 4)
        {
            throw new ArgumentException("Input string is not in the correct format.");
        }

        T firstElement = (T)Convert.ChangeType(elements[0].Trim(), typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        M secondElement = (M)Convert.ChangeType(elements[1].Trim(), typeof(M), System.Globalization.CultureInfo.InvariantCulture);
        K thirdElement = (K)Convert.ChangeType(elements[2].Trim(), typeof(K), System.Globalization.CultureInfo.InvariantCulture);
        J fourthElement = (J)Convert.ChangeType(elements[3].Trim(), typeof(J), System.Globalization.CultureInfo.InvariantCulture);

        return (firstElement, secondElement, thirdElement, fourthElement);
    }
    // 字符串转化为向量
    public static Vector3 ToVector3(this string str)
    {
        // Parsed with the invariant culture, like the tuple parsers; extra components beyond three
        // are ignored.
        str = str.Replace("(", "").Replace(")", "").Replace("Vector3", "");
        string[] components = str.Split(',');
        var culture = System.Globalization.CultureInfo.InvariantCulture;
        // Fewer than three parts throws IndexOutOfRangeException.
        return new Vector3(float.Parse(components[0], culture), float.Parse(components[1], culture), float.Parse(components[2], culture));
    }
    // 字符串转化为向量Int
    public static Vector3Int ToVector3Int(this string str)
    {
        str = str.Replace("(", "").Replace(")", "").Replace("Vector3", "");
        string[] components = str.Split(',');
        // Unlike ToVector3, this parses integer text with the current culture, e.g. "(1, 2, 3)"
        // gives (1, 2, 3).
        return new Vector3Int(int.Parse(components[0]), int.Parse(components[1]), int.Parse(components[2]));
    }
}
