/*
 * Keeps one cancellation source and one "not cancelled" flag per TockenType, in dictionaries that
 * exist only after Init. The two are independent. CancelTocken and ResetTocken act on the token
 * sources that async code awaits, while Cancel, ResetCancle and GetNotCancle act on the flags that
 * loops poll.
 */
using System.Collections.Generic;
using System.Threading;

public static class GlobalCancel
{
    public enum TockenType
    {
        Fx,
        Buff,
        Main,
        NowScene,
        UI,
        Bullet,
        Item
    }
    private static Dictionary<TockenType, CancellationTokenSource> _cancellationTokenSources;
    private static Dictionary<TockenType, bool> _cancellationNotCancle;

    public static CancellationToken GetTocken(TockenType tockenType)
    {
        // Sources are created on first request.
        if (!_cancellationTokenSources.ContainsKey(tockenType))
        {
            _cancellationTokenSources[tockenType] = new CancellationTokenSource();
        }
        return _cancellationTokenSources[tockenType].Token;
    }
    /// <summary>
    /// Does nothing for a type never requested. A cancelled source stays in place, so GetTocken
    /// keeps returning a cancelled token until ResetTocken runs.
    /// </summary>
    public static void CancelTocken(TockenType tockenType)
    {
        if (_cancellationTokenSources.ContainsKey(tockenType))
        {
            _cancellationTokenSources[tockenType].Cancel();
        }
    }
    public static void ResetTocken(TockenType tockenType)
    {
        // The old source is cancelled before it is replaced, so anything awaiting it stops.
        if (_cancellationTokenSources.TryGetValue(tockenType, out var cancellationTokenSource))
        {
            cancellationTokenSource.Cancel();
            cancellationTokenSource.Dispose();
        }
        _cancellationTokenSources[tockenType] = new CancellationTokenSource();
    }

    public static bool GetNotCancle(TockenType tockenType)
    {
        // A type starts as not cancelled on its first read.
        if (!_cancellationNotCancle.ContainsKey(tockenType))
        {
            _cancellationNotCancle[tockenType] = true;
        }
        return _cancellationNotCancle[tockenType];
    }
    public static void Cancel(TockenType tockenType)
    {
        // Only types already read through GetNotCancle can be flagged; for other types the call
        // does nothing.
        if (_cancellationNotCancle.ContainsKey(tockenType))
        {
            _cancellationNotCancle[tockenType] = false;
        }
    }
    public static void ResetCancle(TockenType tockenType)
    {
        if (_cancellationNotCancle.TryGetValue(tockenType, out _))
        {
            _cancellationNotCancle[tockenType] = true;
        }
    }
    public static void Init()
    {
        _cancellationTokenSources = new Dictionary<TockenType, CancellationTokenSource>();
        _cancellationNotCancle = new Dictionary<TockenType, bool>();
        // Main gets a fresh source immediately.
        ResetTocken(TockenType.Main);
    }
    public static void Dispose()
    {
        foreach (var cancellationTokenSource in _cancellationTokenSources)
        {
            cancellationTokenSource.Value.Cancel();
            cancellationTokenSource.Value.Dispose();
        }
        // Only the token sources are cleared; the flags keep their values.
        _cancellationTokenSources.Clear();
    }
}
