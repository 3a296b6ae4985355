using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DebugTests
{
    static string Logged(Action act)
    {
        var (out0, err0) = (Console.Out, Console.Error);
        var w = new StringWriter();
        Console.SetOut(w);
        Console.SetError(w);
        try { act(); } finally { Console.SetOut(out0); Console.SetError(err0); }
        return w.ToString();
    }

    static void LogAll()
    {
        Debug_M.Log("a");
        Debug_M.LogWorning("b");
        Debug_M.LogErr("c");
    }

    [Fact]
    public void LogsOnlyWhileTurnedOn()
    {
        var instance = typeof(Debug_M).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        var before = instance.GetValue(null);
        try
        {
            instance.SetValue(null, null);
            Assert.Equal("", Logged(LogAll));

            var on = ScriptableObject.CreateInstance<Debug_M>();
            JsonUtility.FromJsonOverwrite("{\"isOpenDebug\":true}", on);
            on.LoadSetting();
            var text = Logged(LogAll);
            Assert.Contains("a", text);
            Assert.Contains("Warning: b", text);
            Assert.Contains("Error: c", text);

            ScriptableObject.CreateInstance<Debug_M>().LoadSetting();
            Assert.Equal("", Logged(LogAll));
        }
        finally
        {
            instance.SetValue(null, before);
        }
    }
}
