using UnityEngine;

namespace Breakout.Config
{
    /// <summary>
    ///     Gloable variabler og jukse-variabler (aka config)
    /// </summary>
    public static class GameConfig
    {
        /// <summary>
        /// These are static, so they last across scene loads. GameInit fills the high scores and
        /// the off-TV flag before the menu opens.
        /// </summary>
        public static GameMode gameMode;
        public static GameState gameState;
        
        /// <summary>
        ///     Skal vi kjøre spillet med spillpakken alene slik at TV'ene ikke skrur seg av?
        /// </summary>
        public static bool offTVmode;
        
        /// <summary>
        ///     Hva er highscoret for singleplayer?
        /// </summary>
        public static int highscoreSinglePlayer;
        
        /// <summary>
        ///     Hva er highscoret på 2-player co-op (har ingen konkurranse)?
        /// </summary>
        public static int highscoreTwoPlayer;
        
        /// <summary>
        /// Percentages from 0 to 100. VolumeAdjust divides by 100, so 80 becomes 0.8.
        /// </summary>
        public static int DEFAULT_SFX_VOLUME = 80;
        public static int DEFAULT_MUSIC_VOLUME = 60;
    }
}
