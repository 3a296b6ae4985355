using System;
using System.Collections.Generic;

namespace GARMERO.Pool
{
    /// <summary>
    /// 按类型缓存的引用池: Acquire 取出或新建, Release 清理后放回
    /// </summary>
    public static class ReferencePool
    {
        private static readonly Dictionary<Type, Stack<IReference>> _pools = new();

        public static T Acquire<T>() where T : class, IReference, new()
        {
            if (_pools.TryGetValue(typeof(T), out var pool) && pool.Count > 0)
            {
                return (T)pool.Pop();
            }

            return new T();
        }

        /// <summary>
        /// A reference already in the pool is not added twice, so it is never handed out to two owners.
        /// </summary>
        public static void Release(IReference reference)
        {
            if (!_pools.TryGetValue(reference.GetType(), out var pool))
            {
                pool = new Stack<IReference>();
                _pools[reference.GetType()] = pool;
            }

            if (pool.Contains(reference))
            {
                return;
            }

            reference.Clear();
            pool.Push(reference);
        }
    }
}
