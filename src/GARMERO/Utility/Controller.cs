/*
 * Merges state requests from several levels: each level holds at most one non-default state, and
 * the supplied policies pick the current state and level from that map. GetState returns the
 * default when no level holds a request; GetLevel calls the level policy even on an empty map.
 */
using System;
using System.Collections.Generic;

namespace GARMERO.Utility
{
    /// <summary>
    /// 按等级合并状态请求的控制器: 每个等级保存一个状态, 由策略决定当前状态与等级
    /// </summary>
    public class Controller<T>
    {
        private readonly T _defaultState;
        private readonly Func<Dictionary<int, T>, T> _statePolicy;
        private readonly Func<Dictionary<int, T>, int> _levelPolicy;
        private readonly Dictionary<int, T> _stateLevels = new();

        public Controller(T defaultState, Func<Dictionary<int, T>, T> statePolicy, Func<Dictionary<int, T>, int> levelPolicy)
        {
            _defaultState = defaultState;
            _statePolicy = statePolicy;
            _levelPolicy = levelPolicy;
        }

        /// <summary>
        /// Setting the default state releases the level, so lower levels decide again.
        /// </summary>
        public void SetState(T state, int level)
        {
            // Example: with default Free, SetState(Close, 100) stores level 100 and SetState(Free,
            // 100) removes that entry.
            if (EqualityComparer<T>.Default.Equals(state, _defaultState))
            {
                _stateLevels.Remove(level);
            }
            else
            {
                _stateLevels[level] = state;
            }
        }

        public T GetState()
        {
            return _stateLevels.Count == 0 ? _defaultState : _statePolicy(_stateLevels);
        }

        public int GetLevel()
        {
            return _levelPolicy(_stateLevels);
        }
    }
}
