namespace Breakout.Config
{
    /// <summary>
    ///     Hvor i spillet vi er, GameManager går fra START til GAME_END.
    /// </summary>
    public enum GameState
    {
        START,
        PLAYING,
        TIMEOUT,
        GAME_OVER,
        LEVEL_COMPLETE,
        LEVEL_COMPLETE_SCREEN,
        GAME_COMPLETE,
        HIGH_SCORE,
        GAME_END,
        QUIT
    }
}
