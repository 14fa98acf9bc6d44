namespace Breakout.Config
{
    /// <summary>
    ///     Spillmodus valgt i hovedmenyen.
    /// </summary>
    public enum GameMode
    {
        SINGLE_PLAYER,
        TWO_PLAYER_COOP,
        TWO_PLAYER_VS
    }
}
