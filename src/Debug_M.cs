/*
 * Logging stays off until a settings asset is registered. Log, LogWorning and LogErr reach Unity's
 * Debug only after LoadSetting has stored an instance with isOpenDebug set, and every message
 * before that call is dropped.
 */
using GARMERO.GameProgress;
using UnityEngine;


[CreateAssetMenu( fileName = "Debug_M", menuName = "GARMEROFrame/Debug_M", order = 1)]
public class Debug_M : ScriptDataBase
{
    static Debug_M _instance;
    public static Debug_M Instance => _instance;
    public bool isOpenDebug;

    public void LoadSetting()
    {
        // Each call replaces the static instance, so the asset loaded last decides IsDebug.
        _instance = this;
    }

    public static bool IsDebug {
        get
        {
            if (_instance == null)
            {
                return false;
            }

            return _instance.isOpenDebug;
        }
    }

    public static void Log(string log)
    {
        if (IsDebug)
        {
            Debug.Log(log);
        }
    }

    public static void LogWorning(string log)
    {
        if (IsDebug)
        {
            Debug.LogWarning(log);
        }

    }

    public static void LogErr(string log)
    {
        if (IsDebug)
        {
            Debug.LogError(log);
        }
    }
}
