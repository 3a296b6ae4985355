/*
 * Tests FileHelper saving and loading serializable classes as JSON, under the persistent data and
 * streaming assets roots. Each run writes into a folder with a random name, and Dispose deletes
 * that folder from both roots after each test. The last test switches Application.platform to
 * Android to take the web request path and switches it back in a finally block. The test assembly
 * runs tests one at a time, so that switch is not seen by another test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class FileHelperTests : IDisposable
{
    [Serializable]
    public class SaveData
    {
        public int level;
        public string name;
        public int[] ids = new int[0];
    }

    /// <summary>
    /// Static, so every test in the run shares one folder name, and the GUID keeps it apart from
    /// any other folder in the roots.
    /// </summary>
    static readonly string Dir = "t" + Guid.NewGuid().ToString("N");

    public void Dispose()
    {
        foreach (var root in new[] { Application.persistentDataPath, Application.streamingAssetsPath })
            if (Directory.Exists(Path.Combine(root, Dir))) Directory.Delete(Path.Combine(root, Dir), true);
    }

    [Fact]
    public void SavesAndLoadsAndMissingFileLoadsNullAndNullDataKeepsTheOldFile()
    {
        FileHelper.SaveSerializationClass(FileHelper.PathType.ApplicationSave, Dir + "/keep", new SaveData { level = 7, name = "Dave", ids = new[] { 1, 2 } });
        // Saving null, whether typed as SaveData or as object, must leave the earlier file and its
        // data as they were.
        FileHelper.SaveSerializationClass<SaveData>(FileHelper.PathType.ApplicationSave, Dir + "/keep", null);
        FileHelper.SaveSerializationClass(FileHelper.PathType.ApplicationSave, Dir + "/keep", (object)null);
        // The save path gets .json appended and lives under persistentDataPath.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, Dir, "keep.json")));
        var back = FileHelper.LoadSerializationClass<SaveData>(FileHelper.PathType.ApplicationSave, Dir + "/keep");
        Assert.Equal((7, "Dave"), (back.level, back.name));
        Assert.Equal(new[] { 1, 2 }, back.ids);

        // A missing file loads as null through both the generic and the Type overload.
        Assert.Null(FileHelper.LoadSerializationClass<SaveData>(FileHelper.PathType.ApplicationSave, Dir + "/none"));
        Assert.Null(FileHelper.LoadSerializationClass(FileHelper.PathType.ApplicationSave, Dir + "/none", typeof(SaveData)));
    }

    [Fact]
    public void WriteJsonReadsBackAsGivenAndMissingFileThrows()
    {
        // The folder is created under streaming assets before WriteJson writes into it.
        Directory.CreateDirectory(Path.Combine(Application.streamingAssetsPath, Dir));
        FileHelper.WriteJson(new SaveData { level = 5 }, Dir + "/raw.txt");
        SaveData got = null;
        var read = FileHelper.ReadJsonCoroutine<SaveData>(Dir + "/raw.txt", d => got = d);
        // The enumerator is drained by hand, so the read finishes on this thread without a
        // coroutine runner.
        while (read.MoveNext()) { }
        Assert.Equal(5, got.level);

        var missing = FileHelper.ReadJsonCoroutine<SaveData>(Dir + "/none.txt", d => got = null);
        // Creating the reader for a missing file does not throw; the exception comes from the
        // first MoveNext.
        Assert.Throws<FileNotFoundException>(() => missing.MoveNext());
    }

    [Fact]
    public void AndroidReadsThroughTheWebRequestAndSkipsTheCallbackOnFailure()
    {
        Directory.CreateDirectory(Path.Combine(Application.streamingAssetsPath, Dir));
        FileHelper.WriteJson(new SaveData { level = 9 }, Dir + "/a.json");
        var platform = Application.platform;
        Application.platform = RuntimePlatform.Android;
        try
        {
            int calls = 0, level = 0;
            // On Android the missing file throws nothing and never calls back, so the count stays
            // 1 and the level is the one read from a.json.
            var read = FileHelper.ReadJsonCoroutine<SaveData>(Dir + "/a.json", d => { calls++; level = d.level; });
            while (read.MoveNext()) { }
            var missing = FileHelper.ReadJsonCoroutine<SaveData>(Dir + "/none.json", d => calls++);
            while (missing.MoveNext()) { }
            Assert.Equal((1, 9), (calls, level));
            // The folder listing gives bare file names, not paths.
            Assert.Equal(new[] { "a.json" }, FileHelper.ReadAllJsonFilesInFolderUnityEditor(Dir));
        }
        finally
        {
            Application.platform = platform;
        }
    }
}
