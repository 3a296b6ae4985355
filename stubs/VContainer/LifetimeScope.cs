// Stand-in for VContainer's Unity side (not available here): LifetimeScope, entry-point interfaces, InjectGameObject.
using UnityEngine;

namespace VContainer.Unity
{
    public interface IInitializable
    {
        void Initialize();
    }

    public interface IStartable
    {
        void Start();
    }

    public interface ITickable
    {
        void Tick();
    }

    public interface IFixedTickable
    {
        void FixedTick();
    }

    public class LifetimeScope : MonoBehaviour
    {
        public bool autoRun = true;

        public IObjectResolver Container { get; private set; }

        protected virtual void Awake()
        {
            if (autoRun) Build();
        }

        protected virtual void OnDestroy() => DisposeCore();

        protected virtual void Configure(IContainerBuilder builder)
        {
        }

        // The scope resolves as LifetimeScope and as its own type.
        public void Build()
        {
            var builder = new ContainerBuilder();
            builder.RegisterInstance<LifetimeScope>(this).AsSelf().As<LifetimeScope>();
            Configure(builder);
            Container = builder.Build();
        }

        // Disposes the container with its entry points and destroys the scope's object.
        public void Dispose()
        {
            DisposeCore();
            if (this) Destroy(gameObject);
        }

        public void DisposeCore()
        {
            Container?.Dispose();
            Container = null;
        }
    }

    public static class ObjectResolverUnityExtensions
    {
        // Injects every MonoBehaviour of the object and its children, inactive ones included.
        public static void InjectGameObject(this IObjectResolver resolver, GameObject gameObject)
        {
            foreach (var behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>(true))
                resolver.Inject(behaviour);
        }
    }
}
