using UnityEngine;
using Breakout.MainMenu;
using Breakout.Wii;
using Breakout.Config;

namespace Breakout.GUI
{
    /// <summary>
    /// Plus or Minus on any controller toggles the pause by setting Time.timeScale.
    /// </summary>
    public class PauseMenu : MonoBehaviour
    {
        /// <summary>
        ///     Referer til panelet som kommer opp når spillet er pauset.
        /// </summary>
        public PanelActivator pMenu;
        /// <summary>
        ///     Fade-gameObject (brukes for å fade ut og tilbake til main-menu)
        /// </summary>
        public Fade fadeout;
        
        /// <summary>
        ///     Er spillet pauset nå?
        /// </summary>
        private bool gamePaused;
        
        void Update()
        {
            if (Controller.anyControllerButtonPlus() || Controller.anyControllerButtonMinus())
            {
                if (gamePaused)
                {
                    gamePaused = false;
                    Time.timeScale = 1f;
                    pMenu.deactivatePanel();
                }
                else
                {
                    gamePaused = true;
                    // A time scale of zero stops everything driven by Time.deltaTime, including
                    // GameManager's timers and Fade.
                    Time.timeScale = 0f;
                    pMenu.activatePanel();
                }
            }
        }
        
        public void unpauseGame()
        {
            gamePaused = false;
            Time.timeScale = 1f;
            pMenu.deactivatePanel();
        }
        
        public void quitGame()
        {
            // QUIT matches no branch in GameManager.Update, so its timers and transitions stop
            // while the fade runs.
            GameConfig.gameState = GameState.QUIT;
            // Time has to run again before the fade starts, because the fade advances with
            // Time.deltaTime.
            unpauseGame();
            fadeout.fadeIn(1f, "MainMenu");
        }
    }
}
