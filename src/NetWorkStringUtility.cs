/*
 * Removes zero-width space characters, then trims surrounding whitespace.
 */
using UnityEngine;

public static class NetWorkStringUtility
{
    public static string TrimBanned(this string  data)
    {
        return data.Replace("\u200B", "").Trim();
    }
}
