/*
 * Stages of play set through GameEntryBase.SetGameState, from loading to result.
 */
namespace GARMERO.GameProgress
{
    public enum GameState
    {
        Loading,
        Running,
        GameOver,
        GamePass
    }
}
