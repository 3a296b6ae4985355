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

    static readonly string Dir = "t" + Guid.NewGuid().ToString("N");

    public void Dispose()
    {
        foreach (var root in new[] { Application.persistentDataPath, Application.streamingAssetsPath })
            if (Directory.Exists(Path.Combine(root, Dir))) Directory.Delete(Path.Combine(root, Dir), true);
    }

    [Fact]
    public void SavesAndLoadsUnderBothPaths()
    {
        var data = new SaveData { level = 3, name = "Dave", ids = new[] { 1, 2 } };
        FileHelper.SaveSerializationClass(FileHelper.PathType.ApplicationSave, Dir + "/slot1", data);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, Dir, "slot1.json")));
        var back = FileHelper.LoadSerializationClass<SaveData>(FileHelper.PathType.ApplicationSave, Dir + "/slot1");
        Assert.Equal((3, "Dave"), (back.level, back.name));
        Assert.Equal(new[] { 1, 2 }, back.ids);

        FileHelper.SaveSerializationClass(FileHelper.PathType.StreamingAssets, Dir + "/cfg", (object)data);
        var typed = (SaveData)FileHelper.LoadSerializationClass(FileHelper.PathType.StreamingAssets, Dir + "/cfg", typeof(SaveData));
        Assert.Equal(3, typed.level);
        Assert.Equal(new[] { "cfg.json" }, FileHelper.ReadAllJsonFilesInFolderUnityEditor(Dir));
    }

    [Fact]
    public void MissingFileLoadsNullAndNullDataKeepsTheOldFile()
    {
        Assert.Null(FileHelper.LoadSerializationClass<SaveData>(FileHelper.PathType.ApplicationSave, Dir + "/none"));
        Assert.Null(FileHelper.LoadSerializationClass(FileHelper.PathType.ApplicationSave, Dir + "/none", typeof(SaveData)));

        FileHelper.SaveSerializationClass(FileHelper.PathType.ApplicationSave, Dir + "/keep", new SaveData { level = 7 });
        FileHelper.SaveSerializationClass<SaveData>(FileHelper.PathType.ApplicationSave, Dir + "/keep", null);
        FileHelper.SaveSerializationClass(FileHelper.PathType.ApplicationSave, Dir + "/keep", (object)null);
        Assert.Equal(7, FileHelper.LoadSerializationClass<SaveData>(FileHelper.PathType.ApplicationSave, Dir + "/keep").level);
    }

    [Fact]
    public void WriteJsonReadsBackAsGivenAndMissingFileThrows()
    {
        Directory.CreateDirectory(Path.Combine(Application.streamingAssetsPath, Dir));
        FileHelper.WriteJson(new SaveData { level = 5 }, Dir + "/raw.txt");
        SaveData got = null;
        var read = FileHelper.ReadJsonCoroutine<SaveData>(Dir + "/raw.txt", d => got = d);
        while (read.MoveNext()) { }
        Assert.Equal(5, got.level);

        var missing = FileHelper.ReadJsonCoroutine<SaveData>(Dir + "/none.txt", d => got = null);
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
            var read = FileHelper.ReadJsonCoroutine<SaveData>(Dir + "/a.json", d => { calls++; level = d.level; });
            while (read.MoveNext()) { }
            var missing = FileHelper.ReadJsonCoroutine<SaveData>(Dir + "/none.json", d => calls++);
            while (missing.MoveNext()) { }
            Assert.Equal((1, 9), (calls, level));
        }
        finally
        {
            Application.platform = platform;
        }
    }
}
