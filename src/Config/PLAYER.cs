namespace Breakout.Config
{
    /// <summary>
    ///     Hvilken spiller en ball eller et padle tilhører.
    /// </summary>
    public enum PLAYER
    {
        PLAYER1,
        PLAYER2
    }
}
