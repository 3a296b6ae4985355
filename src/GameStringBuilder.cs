/*
 * Wraps one shared StringBuilder, so every caller, including those holding the object from Get,
 * sees the same content. Text must be cleared before building.
 */
using System.Text;

public static class GameStringBuilder
{
    private static StringBuilder stringBuilder = new StringBuilder();

    public static StringBuilder Get()
    {
        return stringBuilder;
    }

    public static void Clear()
    {
        stringBuilder.Clear();
    }

    public static void Append(string append)
    {
        stringBuilder.Append(append);
    }

    public static void Replace(string oldValue , string newValue)
    {
        stringBuilder.Replace(oldValue, newValue);
    }

    /// <summary>
    /// Marked new because this static method hides the inherited ToString.
    /// </summary>
    new public static string ToString()
    {
        return stringBuilder.ToString();
    }
}
