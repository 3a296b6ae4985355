/*
 * Checks that Debug_M writes its three log levels to the console only while the scene is built
 * with debug on.
 */
using System;
using System.IO;
using Xunit;

public class DebugTests
{
    /// <summary>
    /// Sends both stdout and stderr to one writer and restores both in the finally, even when act
    /// throws.
    /// </summary>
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
        DaveScene.Build(debug: true);
        var text = Logged(LogAll);
        Assert.Contains("a", text);
        Assert.Contains("Warning: b", text);
        Assert.Contains("Error: c", text);

        DaveScene.Build(debug: false);
        // With debug off, none of the three levels writes anything.
        Assert.Equal("", Logged(LogAll));
    }
}
