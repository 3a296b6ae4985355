/*
 * Reads and writes JsonUtility JSON files in StreamingAssets or the persistent data folder.
 * WriteJson, ReadJsonCoroutine and the folder listing use StreamingAssets with the file name as
 * given. The Save and Load pairs go through GetFilePath, which picks the folder from PathType and
 * appends .json. The Save and Load methods log and swallow IO and parse errors, and the loads
 * return null in that case.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public static class FileHelper
{
    public enum PathType
    {
        StreamingAssets,
        ApplicationSave
    }
    public static void WriteJson<T>(T datalist, string filename)
    {
        // The file name is used as given here, with no extension added.
        var FilePath = Path.Combine(Application.streamingAssetsPath, filename);
        File.WriteAllText(FilePath, JsonUtility.ToJson(datalist));
    }

    /// <summary>
    /// As an iterator, this does nothing on any platform until a caller runs it, for example as a
    /// coroutine.
    /// </summary>
    public static IEnumerator ReadJsonCoroutine<T>(string filename, Action<T> resultaction)
    {
        var FilePath = Path.Combine(Application.streamingAssetsPath, filename);

        // On Android, StreamingAssets sit inside the app package and cannot be read with File, so
        // a web request fetches the file.
        if (Application.platform == RuntimePlatform.Android)
        {
            using (UnityWebRequest www = UnityWebRequest.Get(FilePath))
            {
                yield return www.SendWebRequest();
                if (www.result == UnityWebRequest.Result.ConnectionError || www.result == UnityWebRequest.Result.ProtocolError)
                {
                    // On failure the callback is not called at all.
                    Debug.LogError("读取失败：" + www.error);
                }
                else
                {
                    Debug.Log("正在读取");
                    string jsonStr = www.downloadHandler.text;
                    resultaction?.Invoke(JsonUtility.FromJson<T>(jsonStr));
                }
            }
        }
        else
        {
            // Off Android the read is synchronous, and its exceptions are not caught.
            string jsonStr = File.ReadAllText(FilePath);
            resultaction?.Invoke(JsonUtility.FromJson<T>(jsonStr));
        }
    }
    public static string[] ReadAllJsonFilesInFolderUnityEditor(string folderPath)
    {
        // Only the top folder is searched; the returned names keep their .json extension but lose
        // their directory.
        string[] files = Directory.GetFiles(Path.Combine(Application.streamingAssetsPath, folderPath).Replace("\\", "/"), "*.json");
        for (var i = 0; i < files.Length; i++)
        {
            files[i] = Path.GetFileName(files[i]);
        }

        return files;
    }
    /// <summary>
    /// 保存任意类型的数据到JSON文件
    /// </summary>
    /// <typeparam name="T">类型</typeparam>
    /// <param name="pathType">路径类型</param>
    /// <param name="fileName">保存的文件名</param>
    /// <param name="data">保存对象</param>

    public static void SaveSerializationClass<T>(PathType pathType, string fileName, T data) where T : class
    {
        // A null object is logged and nothing is written.
        if (data == null)
        {
            Debug.LogError("Data is null, cannot save.");
            return;
        }

        string filePath = GetFilePath(pathType, fileName);

        try
        {
            // Ensure the directory exists before trying to save the file
            string directory = Path.GetDirectoryName(filePath);
            // Missing folders are created, so a first save into a new subfolder works.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // Serialize data to JSON
            string jsonData = JsonUtility.ToJson(data, true);

            // Write JSON data to the file
            File.WriteAllText(filePath, jsonData);

            Debug.Log($"{typeof(T).Name} data saved to {filePath}");
        }
        catch (Exception e)
        {
            Debug.LogError("Failed to save data: " + e.Message);
        }
    }
    /// <summary>
    /// Same as the generic save, but the log names the runtime type of data.
    /// </summary>
    public static void SaveSerializationClass(PathType pathType, string fileName, object data)
    {
        if (data == null)
        {
            Debug.LogError("Data is null, cannot save.");
            return;
        }

        string filePath = GetFilePath(pathType, fileName);

        try
        {
            // Ensure the directory exists before trying to save the file
            string directory = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // Serialize data to JSON
            string jsonData = JsonUtility.ToJson(data, true);

            // Write JSON data to the file
            File.WriteAllText(filePath, jsonData);

            Debug.Log($"{data.GetType().FullName} data saved to {filePath}");
        }
        catch (Exception e)
        {
            Debug.LogError("Failed to save data: " + e.Message);
        }
    }

    /// <summary>
    /// 从文件中加载数据
    /// </summary>
    /// <typeparam name="T">类型</typeparam>
    /// <param name="pathType">路径类型</param>
    public static T LoadSerializationClass<T>(PathType pathType, string fileName) where T : class
    {
        string filePath = GetFilePath(pathType, fileName);

        // A missing file returns null with an ordinary log; a read or parse exception returns null
        // with an error log.
        if (File.Exists(filePath))
        {
            try
            {
                // Read the file content as a string
                string jsonData = File.ReadAllText(filePath);

                // Deserialize the JSON string to the object of type T
                T data = JsonUtility.FromJson<T>(jsonData);

                Debug.Log($"{typeof(T).Name} data loaded from {filePath}");
                return data;
            }
            catch (Exception e)
            {
                Debug.LogError("Failed to load data: " + e.Message);
                return null;
            }
        }
        else
        {
            Debug.Log($"Save file {filePath} not found.");
            return null;
        }
    }
    /// <summary>
    /// Deserializes into a type chosen at run time; its logs show the bare file name rather than
    /// the full path.
    /// </summary>
    public static object LoadSerializationClass(PathType pathType, string fileName, Type type)
    {
        string filePath = GetFilePath(pathType, fileName);

        if (File.Exists(filePath))
        {
            try
            {
                // Read the file content as a string
                string jsonData = File.ReadAllText(filePath);

                // Deserialize the JSON string to an object of the given type
                object data = JsonUtility.FromJson(jsonData, type);

                Debug.Log($"{type.Name} data loaded from {fileName}");
                return data;
            }
            catch (Exception e)
            {
                Debug.LogError("Failed to load data: " + e.Message);
                return null;
            }
        }
        else
        {
            Debug.Log($"Save file {fileName} not found.");
            return null;
        }
    }
    /// <summary>
    /// 获取文件路径
    /// </summary>
    /// <param name="pathType">路径类型</param>
    static string GetFilePath(PathType pathType, string fileName)
    {
        // Example: ApplicationSave with "player" gives persistentDataPath/player.json, while
        // passing "player.json" would give player.json.json.
        if (pathType == PathType.ApplicationSave)
        {
            return Path.Combine(Application.persistentDataPath, fileName + ".json");
        }
        else
        {
            return Path.Combine(Application.streamingAssetsPath, fileName + ".json");
        }
    }
}
