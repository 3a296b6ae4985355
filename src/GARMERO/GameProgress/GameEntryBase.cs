using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VContainer;
using VContainer.Unity;

namespace GARMERO.GameProgress
{
    /// <summary>
    /// 游戏入口的框架部分: 用管理器资产建立容器, 按 LoadOrder 初始化管理器, 维护设备、游戏状态与时间缩放
    /// </summary>
    public abstract class GameEntryBase : LifetimeScope
    {
        public static GameEntryBase Instance { get; private set; }

        public DeviceType NowDevice = DeviceType.Windows;

        /// <summary>
        /// 管理器资产; Awake 时按 LoadOrder 排序
        /// </summary>
        public List<ManagerBase> Managers = new();

        public GameState NowState { get; private set; }

        public event Action<GameState> OnGameStateChange;

        /// <summary>
        /// The container is built first, then the managers are injected and initialized in load order.
        /// </summary>
        protected override void Awake()
        {
            Instance = this;
            GlobalCancel.Init();
            Managers = Managers.OrderBy(m => m.LoadOrder).ToList();
            base.Awake();
            foreach (var manager in Managers)
            {
                Container.Inject(manager);
            }

            foreach (var manager in Managers)
            {
                ((IManager)manager).Initialize();
            }
        }

        protected override void Configure(IContainerBuilder builder)
        {
            foreach (var manager in Managers)
            {
                builder.RegisterInstance(manager).AsImplementedInterfaces().AsSelf();
                manager.Build(builder);
            }
        }

        public void SetGameState(GameState gameState)
        {
            NowState = gameState;
            OnGameStateChange?.Invoke(gameState);
        }

        public void SetTimeScale(float timeScale)
        {
            Time.timeScale = timeScale;
        }

        /// <summary>
        /// Quitting disposes the container, then every manager runs OnQuitGame and the global tokens end.
        /// </summary>
        protected override void OnDestroy()
        {
            // 没有启动过(或已退出)的入口没有要退出的东西
            if (Container == null)
            {
                return;
            }

            base.OnDestroy();
            foreach (var manager in Managers)
            {
                manager.OnQuitGame();
            }

            GlobalCancel.Dispose();
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
