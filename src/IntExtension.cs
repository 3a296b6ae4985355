/*
 * Converts an int, or a case-insensitive string, to an enum value, and accepts only values the
 * enum declares.
 */
using System;

/// <summary>
/// 枚举
/// </summary>
public static class IntExtension 
{
    // 枚举转换
    public static TEnum ToEnum<TEnum>(this int value) where TEnum : Enum
    {
        // A value with no declared member throws, e.g. 3 for an enum declaring only 1 and 2.
        if (!Enum.IsDefined(typeof(TEnum), value))
        {
            throw new ArgumentException($"The value {value} is not valid for enum type {typeof(TEnum).Name}.");
        }

        return (TEnum)Enum.ToObject(typeof(TEnum), value);
    }
    // 字符串解析枚举
    public static bool TryToEnum<TEnum>(this string value, out TEnum result) where TEnum : struct
    {
        // TryParse also accepts numeric text such as "7", so IsDefined rejects numbers that have
        // no declared member.
        if (Enum.TryParse<TEnum>(value, true, out result) && Enum.IsDefined(typeof(TEnum), result))
        {
            return true;
        }
        result = default;
        return false;
    }
}
