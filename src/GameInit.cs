/*
 * Loads saved settings into GameConfig at startup, then opens the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Breakout.Config;

namespace Breakout
{
    /// <summary>
    ///     Først ute, setter parametre og starter spillet.
    /// </summary>
    public class GameInit : MonoBehaviour
    {
        void Start()
        {
            // Any nonzero saved value turns on off-TV mode, and a missing key counts as 0.
            if (PlayerPrefs.GetInt("breakout_offtv", 0) == 0)
            {
                GameConfig.offTVmode = false;
            }
            else
            {
                GameConfig.offTVmode = true;
            }
        
            GameConfig.highscoreSinglePlayer = PlayerPrefs.GetInt("highscore_single", 0);
            GameConfig.highscoreTwoPlayer = PlayerPrefs.GetInt("highscore_coop", 0);
             
            SceneManager.LoadScene("MainMenu");
        }
    }
}
