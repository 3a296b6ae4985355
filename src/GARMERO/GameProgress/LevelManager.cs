using System;
using System.Linq;
using Cysharp.Threading.Tasks;
using MessagePipe;
using UnityEngine;
using VContainer;

namespace GARMERO.GameProgress
{
    /// <summary>
    /// 关卡切换: 退出旧关卡(场景物体、管理器), 进入新关卡(管理器、场景物体, 再执行关卡的进入与载入指令)
    /// </summary>
    [CreateAssetMenu(fileName = "LevelManager", menuName = "GARMEROFrame/Manager/LevelManager", order = 1)]
    public class LevelManager : ManagerBase<LevelManager>
    {
        public LevelData MenuLevel;

        [Inject] private ISubscriber<OnGameOverEvent> _onGameOver;
        [Inject] private ISubscriber<OnGamePassEvent> _onGamePass;

        private IDisposable _gameOverDispos;
        private IDisposable _gamePassDispos;

        public LevelData NowLevel { get; private set; }

        public override void Initialize()
        {
            base.Initialize();
            NowLevel = null;
            _gameOverDispos = _onGameOver.Subscribe(_ =>
            {
                GameEntryBase.Instance.SetGameState(GameState.GameOver);
                NowLevel.GameOver().Forget();
            });
            _gamePassDispos = _onGamePass.Subscribe(_ =>
            {
                GameEntryBase.Instance.SetGameState(GameState.GamePass);
                NowLevel.GamePass().Forget();
            });
        }

        /// <summary>
        /// The old scene's objects hear OnSceneExit before the managers quit, and the scene tokens are
        /// cancelled; the new level's enter and loaded orders run after every manager entered the scene.
        /// </summary>
        public async UniTask EnterLevel(LevelData level)
        {
            var gameEntry = GameEntryBase.Instance;
            gameEntry.SetGameState(GameState.Loading);
            if (NowLevel != null)
            {
                NowLevel.TriggerQuitLevelOrders();
                GlobalCancel.ResetTocken(GlobalCancel.TockenType.NowScene);
                // Managers quit in the reverse of their enter order, so UIManager hands its panels back before
                // LogicManager pools everything it shows.
                foreach (var manager in Enumerable.Reverse(gameEntry.Managers))
                {
                    ((IManager)manager).OnQuitScene();
                }

                // Like a scene load, the change takes a frame, so loops that stop on a quit flag see it down.
                await UniTask.Yield();
            }

            NowLevel = level;
            foreach (var manager in gameEntry.Managers)
            {
                ((IManager)manager).OnEnterScene();
            }

            await level.TriggerEnterLevelOrders();
            await level.TriggerLoadedOrders();
            gameEntry.SetGameState(GameState.Running);
        }

        public void Restart()
        {
            EnterLevel(NowLevel).Forget();
        }

        public void GoToMenu()
        {
            EnterLevel(MenuLevel).Forget();
        }

        public override void OnQuitGame()
        {
            _gameOverDispos?.Dispose();
            _gamePassDispos?.Dispose();
            NowLevel = null;
        }
    }
}
