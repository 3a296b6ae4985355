// Stand-in for the VContainer package (not available here): registration, resolution, [Inject] and entry points.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using VContainer.Unity;

namespace VContainer
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class InjectAttribute : Attribute
    {
    }

    public enum Lifetime
    {
        Transient,
        Singleton,
        Scoped
    }

    public class VContainerException : Exception
    {
        public VContainerException(Type type, string message) : base($"{message}: {type}")
        {
        }
    }

    public interface IObjectResolver : IDisposable
    {
        T Resolve<T>();
        object Resolve(Type type);
        void Inject(object instance);
    }

    public interface IContainerBuilder
    {
        RegistrationBuilder Register<T>(Lifetime lifetime);
        RegistrationBuilder RegisterInstance<T>(T instance);
    }

    public class RegistrationBuilder
    {
        internal readonly Type ImplementationType;
        internal readonly Lifetime Lifetime;
        internal readonly object Instance;
        internal readonly List<Type> InterfaceTypes = new List<Type>();
        readonly Type _defaultType;

        internal RegistrationBuilder(Type implementationType, Lifetime lifetime, object instance, Type defaultType)
        {
            ImplementationType = implementationType;
            Lifetime = lifetime;
            Instance = instance;
            _defaultType = defaultType;
        }

        // Without As..., a registration answers to the type it was registered as.
        internal IEnumerable<Type> ServiceTypes => InterfaceTypes.Count > 0 ? InterfaceTypes : new[] { _defaultType };

        public RegistrationBuilder As<T>() => As(typeof(T));

        public RegistrationBuilder As(Type type)
        {
            // There is no check that the implementation is assignable to the type; VContainer
            // throws for that.
            if (!InterfaceTypes.Contains(type)) InterfaceTypes.Add(type);
            return this;
        }

        public RegistrationBuilder AsSelf() => As(ImplementationType);

        public RegistrationBuilder AsImplementedInterfaces()
        {
            foreach (var i in ImplementationType.GetInterfaces()) As(i);
            return this;
        }
    }

    public class ContainerBuilder : IContainerBuilder
    {
        readonly List<RegistrationBuilder> _registrations = new List<RegistrationBuilder>();

        RegistrationBuilder Add(RegistrationBuilder registration)
        {
            _registrations.Add(registration);
            return registration;
        }

        public RegistrationBuilder Register<T>(Lifetime lifetime) => Add(new RegistrationBuilder(typeof(T), lifetime, null, typeof(T)));

        public RegistrationBuilder RegisterInstance<T>(T instance) =>
            Add(new RegistrationBuilder(instance.GetType(), Lifetime.Singleton, instance, typeof(T)));

        public IObjectResolver Build()
        {
            var resolver = new ObjectResolver(_registrations);
            resolver.StartEntryPoints();
            return resolver;
        }
    }

    public class ObjectResolver : IObjectResolver
    {
        static readonly Dictionary<Type, MemberInfo[]> s_InjectMembers = new Dictionary<Type, MemberInfo[]>();

        readonly Dictionary<Type, RegistrationBuilder> _byType = new Dictionary<Type, RegistrationBuilder>();
        readonly List<RegistrationBuilder> _registrations;
        readonly Dictionary<RegistrationBuilder, object> _singletons = new Dictionary<RegistrationBuilder, object>();
        readonly List<object> _entryPoints = new List<object>();
        bool _started, _disposed;

        internal ObjectResolver(List<RegistrationBuilder> registrations)
        {
            _registrations = registrations;
            foreach (var r in registrations)
            foreach (var t in r.ServiceTypes)
                _byType[t] = r;
        }

        public T Resolve<T>() => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            if (type == typeof(IObjectResolver)) return this;
            if (!_byType.TryGetValue(type, out var r)) throw new VContainerException(type, "No such registration of type");
            return Resolve(r);
        }

        object Resolve(RegistrationBuilder r)
        {
            if (r.Instance != null) return r.Instance;
            if (r.Lifetime == Lifetime.Transient) return Create(r.ImplementationType);
            if (!_singletons.TryGetValue(r, out var obj)) _singletons[r] = obj = Create(r.ImplementationType);
            return obj;
        }

        // The [Inject] constructor if there is one, else the public constructor with most parameters; then field injection.
        object Create(Type type)
        {
            var ctors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var ctor = ctors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute))) ??
                       ctors.Where(c => c.IsPublic).OrderByDescending(c => c.GetParameters().Length).First();
            // A dependency cycle recurses here until the stack overflows; VContainer reports it as
            // an exception instead.
            var obj = ctor.Invoke(ctor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
            Inject(obj);
            return obj;
        }

        public void Inject(object instance)
        {
            foreach (var member in InjectMembers(instance.GetType()))
            {
                switch (member)
                {
                    case FieldInfo f: f.SetValue(instance, Resolve(f.FieldType)); break;
                    case PropertyInfo p: p.SetValue(instance, Resolve(p.PropertyType)); break;
                    case MethodInfo m: m.Invoke(instance, m.GetParameters().Select(x => Resolve(x.ParameterType)).ToArray()); break;
                }
            }
        }

        // [Inject] members of the type and all its bases, private and readonly ones included.
        static MemberInfo[] InjectMembers(Type type)
        {
            if (s_InjectMembers.TryGetValue(type, out var members)) return members;
            var list = new List<MemberInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                list.InsertRange(0, t.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => !(m is ConstructorInfo) && m.IsDefined(typeof(InjectAttribute))));
            return s_InjectMembers[type] = list.ToArray();
        }

        // Every non-transient registration that is an entry point is created now and driven by the frame loop.
        internal void StartEntryPoints()
        {
            foreach (var r in _registrations)
            {
                if (r.Lifetime == Lifetime.Transient || r.Instance is LifetimeScope) continue;
                var type = r.Instance?.GetType() ?? r.ImplementationType;
                if (!typeof(IInitializable).IsAssignableFrom(type) && !typeof(IStartable).IsAssignableFrom(type) &&
                    !typeof(ITickable).IsAssignableFrom(type) && !typeof(IFixedTickable).IsAssignableFrom(type)) continue;
                var obj = Resolve(r);
                if (!_entryPoints.Any(e => ReferenceEquals(e, obj))) _entryPoints.Add(obj);
            }
            foreach (var e in _entryPoints.OfType<IInitializable>().ToArray()) Call(() => e.Initialize());
            EngineLoop.FixedUpdating += FixedTick;
            EngineLoop.Updating += Tick;
            EngineLoop.Resetting += Drop;
        }

        void StartOnce()
        {
            if (_started) return;
            _started = true;
            foreach (var e in _entryPoints.OfType<IStartable>().ToArray()) Call(() => e.Start());
        }

        void FixedTick()
        {
            StartOnce();
            foreach (var e in _entryPoints.OfType<IFixedTickable>().ToArray())
                if (!_disposed) Call(() => e.FixedTick());
        }

        void Tick()
        {
            StartOnce();
            foreach (var e in _entryPoints.OfType<ITickable>().ToArray())
                if (!_disposed) Call(() => e.Tick());
        }

        // As in Unity's player loop, an exception in one entry point is logged and the others still run.
        static void Call(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        void Drop()
        {
            EngineLoop.FixedUpdating -= FixedTick;
            EngineLoop.Updating -= Tick;
            EngineLoop.Resetting -= Drop;
            _entryPoints.Clear();
        }

        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            Drop();
            var owned = _registrations.Where(r => r.Instance != null).Select(r => r.Instance).Concat(_singletons.Values);
            foreach (var d in owned.OfType<IDisposable>().Where(d => !(d is LifetimeScope)).Distinct<IDisposable>(ReferenceEqualityComparer.Instance).ToArray())
                Call(d.Dispose);
        }
    }
}
