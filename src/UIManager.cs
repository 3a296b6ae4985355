/*
 * Opens and closes named UI panels, keeping at most one instance per name in spawendUI. OpenUI
 * first closes a panel that is already open and, unless repeat is set, stops there, so repeated
 * calls toggle the panel. Otherwise it spawns the panel from its UIData field when the current
 * level's scene type is among that panel's Canshow flags. CloseUI hands the panel to
 * LogicManager.BackToLogicPool. OnEnterScene subscribes the Pause toggle to the UI cancel input
 * and OpenAndroid to game state changes; OnQuitScene removes both and closes every panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARMERO.GameProgress;
using GARMERO.Item;
using GARMERO.UI;
using UnityEngine;
using VContainer;

/// <summary>
/// Panel names used both as OpenUI switch cases and as spawendUI keys.
/// </summary>
public class UIType
{
    public const string Pause = "Pause";
    public const string Tips = "Tips";
    public const string MessageBox = "MessageBox";
    public const string SunData = "SunData";
    public const string PlayerBloodShow = "PlayerBloodShow";
    public const string ControllInfo = "ControllInfo";
    public const string CoinData = "CoinData";
    public const string GameMessage = "GameMessage";
    public const string AnimButton = "AnimButton";
}

[CreateAssetMenu(fileName = "UIManager", menuName = "GARMEROFrame/Manager/UIManager", order = 1)]
public class UIManager : ManagerBase<UIManager>, IUIManager<UIActiveData>
{
    public UIData_MessageBoxUI DefaultMessageBox;
    public UIData_Tips DefaultTips;
    public UIData_PauseUI DefaultPause;
    public UIData_AndroidUI AndroidUI;
    public UIData SunData;
    public UIData CoinData;
    public UIData_BloodShow BloodShow;
    public UIData ControllInfo;
    public UIData GameMessage;
    public UIData AnimButton;
    
    [Inject]
    private LevelManager _levelManager;

    [Inject]
    private InputManager _inputManager;

    [Inject]
    private GameEntry _gameEntry;

    [Inject]
    private LogicManager _logicManager;


    /// <summary>
    /// Maps a panel name to its open instance; null means the name is known but the panel is
    /// closed.
    /// </summary>
    private Dictionary<string, GameObject> spawendUI; //生成的ui预制体

    private void OpenAndroid(GameState gameState)
    {
        try
        {
            // Because OpenUI toggles, a Running change that arrives while ControllInfo is open
            // closes it instead of opening it.
            if (gameState == GameState.Running)
            {
                if (AndroidUI.IsCanShow(_levelManager.NowLevel.sceneType))
                {
                    Debug_M.Log($"NowDevice:{GameEntryBase.Instance.NowDevice},levelType:{_levelManager.NowLevel.sceneType}");
                    AndroidUI.Show();
                }

                if (GameSetting.GetSetting<bool>("IsShowControllInfo"))
                {
                    OpenUI(UIType.ControllInfo);
                }
            }
            else
            {
                AndroidUI.Close();
            }
        }
        catch (Exception e)
        {
            Debug_M.LogErr(e.ToString());
        }
    }


    public void OpenUI(string panelName, UIActiveData? uiActiveData = null, bool repeat = false)
    {
        Debug_M.Log("请求打开" + panelName);
        if (!spawendUI.ContainsKey(panelName))
        {
            spawendUI[panelName] = null;
        }

        // Example: with Pause open, OpenUI(Pause) closes it and returns; with repeat true it then
        // spawns a new one.
        if (spawendUI[panelName] != null)
        {
            CloseUI(panelName);
            if (!repeat)
            {
                return;
            }
        }

        GameObject panel = null;
        // A name with no case leaves panel null, which is stored after the log; a failing Canshow
        // check returns before the log, leaving the slot null.
        switch (panelName)
        {
            case UIType.Pause:
                // HasFlag is true only when every bit of sceneType is also set in Canshow.
                if (!DefaultPause.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return;
                }

                panel = DefaultPause.SpawnUI(uiActiveData);
                break;
            case UIType.MessageBox:
                if (!DefaultMessageBox.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return;
                }

                panel = DefaultMessageBox.SpawnUI(uiActiveData);
                break;
            case UIType.Tips:
                if (!DefaultTips.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return;
                }

                panel = DefaultTips.SpawnUI(uiActiveData);
                break;
            case UIType.SunData:
                if (!SunData.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return;
                }

                panel = SunData.SpawnUI(uiActiveData);
                break;
            case UIType.PlayerBloodShow:
                if (!BloodShow.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return;
                }

                panel = BloodShow.SpawnUI(uiActiveData);
                break;
            case UIType.ControllInfo:
                if (!ControllInfo.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return;
                }

                panel = ControllInfo.SpawnUI(uiActiveData);
                break;
            case UIType.CoinData:
                if (!CoinData.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return;
                }

                panel = CoinData.SpawnUI(uiActiveData);
                break;
            case UIType.GameMessage:
                if (!GameMessage.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return;
                }

                panel = GameMessage.SpawnUI(uiActiveData);
                break;
            case UIType.AnimButton:
                if (!AnimButton.Canshow.HasFlag(_levelManager.NowLevel.sceneType))
                {
                    return;
                }

                panel = AnimButton.SpawnUI(uiActiveData);
                break;
        }

        Debug_M.Log("打开UI:" + panelName);
        spawendUI[panelName] = panel;
    }

    public void CloseUI(string uiPanelType)
    {
        if (!spawendUI.ContainsKey(uiPanelType))
        {
            return;
        }

        if (spawendUI[uiPanelType] == null)
        {
            return;
        }


        // A panel unknown to LogicManager is destroyed there rather than pooled.
        _logicManager.BackToLogicPool(spawendUI[uiPanelType]);
        spawendUI[uiPanelType] = null;
        Debug_M.Log("ui返回池:" + uiPanelType);
    }

    /// <summary>
    /// Returns null for a name never opened or currently closed.
    /// </summary>
    public static GameObject GetUI(string uiPanelType)
    {
        if (Instance.spawendUI.ContainsKey(uiPanelType))
        {
            return Instance.spawendUI[uiPanelType];
        }

        return null;
    }

    public void CloseAll()
    {
        if (spawendUI == null) return;
        // Open names are copied to a list first, since CloseUI writes to spawendUI during the
        // loop.
        foreach (var key in spawendUI.Where(p => p.Value != null).Select(k => k.Key)
                     .ToList())
        {
            CloseUI(key);
        }

        // Clearing also forgets the closed names, so GetUI returns null for all of them
        // afterwards.
        spawendUI.Clear();
    }

    public override void Initialize()
    {
        base.Initialize();
        spawendUI = new();
    }


    public override void OnEnterScene()
    {
        base.OnEnterScene();
        // The UI cancellation token is reset on each scene entry and cancelled again in
        // OnQuitScene.
        GlobalCancel.ResetCancle(GlobalCancel.TockenType.UI);
        GlobalCancel.ResetTocken(GlobalCancel.TockenType.UI);
        // Paired with the removal in OnQuitScene so that a single Pause handler stays subscribed.
        _inputManager.PlayerInput.onUICancleStart += OpenPause;
        _gameEntry.OnGameStateChange += OpenAndroid;
        Debug.Log("OnEnterScene UIManager");
    }

    private void OpenPause()
    {
        OpenUI(UIType.Pause);
    }

    public override void OnQuitScene()
    {
        base.OnQuitScene();
        GlobalCancel.CancelTocken(GlobalCancel.TockenType.UI);
        GlobalCancel.Cancel(GlobalCancel.TockenType.UI);
        _inputManager.PlayerInput.onUICancleStart -= OpenPause;

        if (_gameEntry != null)
        {
            _gameEntry.OnGameStateChange -= OpenAndroid;
        }

        CloseAll();
    }

    public override void Tick()
    {
        base.Tick();
        // Pressing K opens a test message box, only while debugging is on.
        if (Debug_M.IsDebug && Input.GetKeyDown(KeyCode.K))
        {
            Debug_M.Log("ui ShowMessageBox");
            MessageBox.ShowMessageBox(new UIActiveData(null, "你好", null, null, new UITimeData(1f, 1f, 1f), null, null, null, null));
        }
    }
}
