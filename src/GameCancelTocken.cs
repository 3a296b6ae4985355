/*
 * Four static cancellation sources, created once when the class is first used and shared by all
 * callers; nothing here recreates them after cancellation.
 */
using System.Threading;

public class GameCancelTocken
{
    public static CancellationTokenSource CancellationTokenSource = new CancellationTokenSource();
    public static CancellationTokenSource FxCancellationTokenSource = new CancellationTokenSource();
    public static CancellationTokenSource SkillCancellationTokenSource = new CancellationTokenSource();
    public static CancellationTokenSource BuffCancellationTokenSource = new CancellationTokenSource();
}
