using Cysharp.Threading.Tasks;
using UnityEngine;
using VContainer.Unity;

namespace GARMERO.GameProgress
{
    /// <summary>
    /// 关卡数据: 关卡的场景就是 SceneObjects 生成出的一组物体, 进入时生成并注入, 退出时销毁
    /// </summary>
    public abstract class LevelData : ScriptDataBase
    {
        public string LevelName;
        public SceneType sceneType;
        public GameObject[] SceneObjects;

        [System.NonSerialized] private GameObject _sceneRoot;

        /// <summary>
        /// Loads the scene: its objects are spawned under one root, injected, then told the scene was entered.
        /// </summary>
        public virtual UniTask TriggerEnterLevelOrders()
        {
            _sceneRoot = new GameObject(LevelName);
            if (SceneObjects != null)
            {
                foreach (var sceneObject in SceneObjects)
                {
                    var go = Instantiate(sceneObject, _sceneRoot.transform);
                    GameEntryBase.Instance.Container.InjectGameObject(go);
                }
            }

            foreach (var sceneEnter in _sceneRoot.GetComponentsInChildren<ISceneEnter>(true))
            {
                sceneEnter.OnSceneEnter(sceneType);
            }

            return UniTask.CompletedTask;
        }

        /// <summary>
        /// Runs after the scene is loaded; levels spawn their things here.
        /// </summary>
        public virtual UniTask TriggerLoadedOrders()
        {
            return UniTask.CompletedTask;
        }

        /// <summary>
        /// The scene objects are told first, then the scene is destroyed.
        /// </summary>
        public virtual void TriggerQuitLevelOrders()
        {
            foreach (var sceneExit in _sceneRoot.GetComponentsInChildren<ISceneExit>(true))
            {
                sceneExit.OnSceneExit();
            }

            Destroy(_sceneRoot);
            _sceneRoot = null;
        }

        public virtual UniTask GameOver()
        {
            return UniTask.CompletedTask;
        }

        public virtual UniTask GamePass()
        {
            return UniTask.CompletedTask;
        }
    }
}
