/*
 * Runs a level as a state machine on the static GameConfig.gameState and advances it once per
 * frame in Update. Score, lives, level and remaining time are static, so they survive the scene
 * loads that restart or advance a level. The countdown timers are instance fields and start over
 * with each scene. A level counts down in START, launches the balls, then in PLAYING ticks the
 * clock and watches for the last block. After that it either fades to the next level scene or,
 * after level 20, to the end screens, the high-score check and a fade to the main menu. Blocks
 * call updateBlockScore, which awards points based on how long it has been since that player's
 * last hit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Breakout.Config;
using Breakout.Wii;

namespace Breakout.Game
{
    /// <summary>
    ///     Spillogikken finnes her. Denne sjekker hele tiden etter om det er blokker igjen.
    ///     Hvis ingen blokker er igjen, går man til neste level.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        ///     Fade-effektene som brukes for å bytte nivå eller avslutte spillet.
        /// </summary>
        public GUI.Fade fadeOut;
        /// <summary>
        /// Used in place of fadeOut whenever GameConfig.offTVmode is set, so the fade appears on
        /// the GamePad.
        /// </summary>
        public GUI.Fade fadeOutGamePad;
        
        /// <summary>
        ///     Hvor mye tid er igjen? (0 sekunder = tiden er ute)
        /// </summary>
        public static float currentGameTime;
        /// <summary>
        /// Seconds allowed per level; Start copies this into currentGameTime.
        /// </summary>
        public float gameTime = 200;
        
        /// <summary>
        ///     Poengsum for spiller 1 &amp; 2
        /// </summary>
        public static int player1score;
        public static int player2score;
        
        /// <summary>
        ///     Timere for visning av diverse meldinger på skjermen.
        /// </summary>
        private float startCountdown = 4f;
        /// <summary>
        /// These count down only in their own states; a new scene starts them at full length again.
        /// </summary>
        private float gameEndTimer = 5f; // vis oversikt level-score og tidsbonus
        private float gameCompleteTimer = 8f;
        private float highscoreTimer = 5f;// hvor lenge vi viser highscore-skjermen
        
        /// <summary>
        ///     Nåværende level, antall liv igjen og timer-verdi for nødvendige operasjoner.
        /// </summary>
        public static int currentLevel = 0;
        public static int lives = 3;
        /// <summary>
        /// Set to 4 seconds when the last life is lost, then counted down in the TIMEOUT branch.
        /// </summary>
        private float gameOverTimer;

        /// <summary>
        ///     Trengs for å få bonuspoeng for hurtig treff.
        /// </summary>
        private static float player1blockHit = 100f;
        /// <summary>
        /// Seconds since each player's last scoring hit. Starting at 100 puts a level's first hit
        /// in the lowest bracket.
        /// </summary>
        private static float player2blockHit = 100f;
        
        void Start()
        {
            // Every load of a level scene resets input, state, clock and hit timers here, while
            // score, lives and level carry over.
            Controller.disableInput = false;
            GameConfig.gameState = GameState.START;
            currentGameTime = gameTime;
            player1blockHit = 100f;
            player2blockHit = 100f;
        }

        void Update()
        {
            if (GameConfig.gameState == GameState.START)
            {
                // About four seconds pass before the balls are launched.
                startCountdown -= Time.deltaTime;
                if (startCountdown <= 0)
                {
                    GameConfig.gameState = GameState.PLAYING;
                    // Runs once, because the state leaves START on the same frame.
                    launchBalls();
                }
            }
            else if (GameConfig.gameState == GameState.PLAYING)
            {
                // This may switch the state to LEVEL_COMPLETE; the rest of this branch still runs
                // for the current frame.
                checkBlocks();
				
				// I 2-player vs. har vi ikke tid som reduseres
				if (GameConfig.gameMode != GameMode.TWO_PLAYER_VS)
				{
	                currentGameTime -= Time.deltaTime;
	                // A timeout costs a life. With lives 3 it drops to 2 and the same scene
	                // reloads after a 4-second fade; with lives 1 it drops to 0 and the game-over
	                // delay starts instead.
	                if (currentGameTime <= 0)
	                {
	                    GameConfig.gameState = GameState.TIMEOUT;
	                    lives--;
	                    if (lives <= 0)
	                    {
	                        gameOverTimer = 4;
	                    }
	                    else
	                    {
                            if (!GameConfig.offTVmode)
                            {
                                fadeOut.fadeIn(4f, SceneManager.GetActiveScene().name);
                            }
                            else
                            {
                                fadeOutGamePad.fadeIn(4f, SceneManager.GetActiveScene().name);
                            }
	                    }
	                }
				}
				
				// The hit timers grow while playing, and updateBlockScore sets them back to 0.
				player1blockHit += Time.deltaTime;
                player2blockHit += Time.deltaTime;
            }
            else if (GameConfig.gameState == GameState.TIMEOUT)
            {
                // spilleren er tom for liv, vent litt og vis spillet over-skjermen
                if (lives <= 0 && gameOverTimer > 0)
                {
                    gameOverTimer -= Time.deltaTime;
                }
                else if (lives <= 0 && gameOverTimer <= 0)
                {
                    GameConfig.gameState = GameState.GAME_OVER;
                }
            }
            else if (GameConfig.gameState == GameState.LEVEL_COMPLETE && currentLevel < 20)
            {
                // Scene names are "level" plus the number, so finishing level 3 loads "level4".
                currentLevel++;
                if (!GameConfig.offTVmode)
                {
                    fadeOut.fadeIn(5f, "level" + currentLevel);
                }
                else
                {
                    fadeOutGamePad.fadeIn(5f, "level" + currentLevel);
                }
                // Leaving LEVEL_COMPLETE keeps this branch from running twice, and the component
                // destroys itself right after, so nothing more is handled in this scene while the
                // fade runs.
                GameConfig.gameState = GameState.LEVEL_COMPLETE_SCREEN;
                
                if (GameConfig.gameMode != GameMode.TWO_PLAYER_VS)
                {
                    // 10 points per whole second left, so 37.8 seconds gives 370.
                    player1score += 10 * (int) currentGameTime;
                }
                
                // Dette objektet er ikke lengere nødvendig etter fadingen initialisert!
                Destroy(this);
            }
            else if (GameConfig.gameState == GameState.LEVEL_COMPLETE && currentLevel == 20)
            {
                // Level 20 loads no new scene. Its LEVEL_COMPLETE_SCREEN shares the 5-second
                // gameEndTimer branch with GAME_OVER, and then leads to GAME_COMPLETE or the
                // high-score check.
                GameConfig.gameState = GameState.LEVEL_COMPLETE_SCREEN;
                if (GameConfig.gameMode != GameMode.TWO_PLAYER_VS)
                {
                    player1score += 10 * (int) currentGameTime;
                }
            }
            else if ((GameConfig.gameState == GameState.LEVEL_COMPLETE_SCREEN && currentLevel == 20) || GameConfig.gameState == GameState.GAME_OVER)
            {
                // Vis level-poeng og tidsbonus (level 20) og spill ferdig (lives <= 0)-skjermen
                if (gameEndTimer > 0)
                {
                    // Vis nivåpoeng / spill over-informasjon
                    gameEndTimer -= Time.deltaTime;
                }
                else if (GameConfig.gameState == GameState.LEVEL_COMPLETE_SCREEN)
                {
                    // Vis spillet fullført-informasjon (gameEndTimer er 0 og gamestate == LEVEL_COMPLETED_SCREEN)
                    GameConfig.gameState = GameState.GAME_COMPLETE;
                }
                else
                {
                    // Sjekk highscore og fade out når ferdig med alt.
                    sjekkHighscore();
                }
            }
            else if (GameConfig.gameState == GameState.GAME_COMPLETE)
            {
                // Vent til skjermen for spill ferdig-informasjon er borte og sjekk highscore.
                if (gameCompleteTimer > 0)
                {
                    // The game-complete screen stays up for 8 seconds.
                    gameCompleteTimer -= Time.deltaTime;
                }
                else if (GameConfig.gameMode == GameMode.TWO_PLAYER_VS)
                {
                    // I vs.-modus har vi hverken highscore eller behov for fancy fade-effekter.
                    GameConfig.gameState = GameState.GAME_END;
                    // VS mode ends here with a fade to the main menu and no high-score check.
                    if (!GameConfig.offTVmode)
                    {
                        fadeOut.fadeIn(5f, "MainMenu");
                    }
                    else
                    {
                        fadeOutGamePad.fadeIn(5f, "MainMenu");
                    }
                }
                else
                {
                    sjekkHighscore();
                }
            }
            else if (GameConfig.gameState == GameState.HIGH_SCORE)
            {
                // Display high score screen for a little while before fading back to menu
                if (highscoreTimer > 0)
                {
                    // The record screen stays up for 5 seconds before the fade starts.
                    highscoreTimer -= Time.deltaTime;
                }
                else
                {
                    if (!GameConfig.offTVmode)
                    {
                        fadeOut.fadeIn(5f, "MainMenu");
                    }
                    else
                    {
                        fadeOutGamePad.fadeIn(5f, "MainMenu");
                    }
                    // GAME_END matches no branch, so Update does nothing more while the fade loads
                    // MainMenu.
                    GameConfig.gameState = GameState.GAME_END;
                }
            }
        }

        /// <summary>
        /// Compares player1score with the record for the current mode. A better score switches the
        /// state to HIGH_SCORE and saves the record to GameConfig, PlayerPrefs and SaveLoad, and
        /// the HIGH_SCORE branch fades out later. Otherwise the state becomes GAME_END and the fade
        /// starts now. In VS mode it sets GAME_COMPLETE and starts a 7-second fade.
        /// </summary>
        private void sjekkHighscore()
        {
            // I vs.-modus er det ingen highscore, hver av de andre modusene har sin egen.
            if (GameConfig.gameMode == GameMode.TWO_PLAYER_VS)
            {
                GameConfig.gameState = GameState.GAME_COMPLETE;
                
                if (!GameConfig.offTVmode)
                {
                    fadeOut.fadeIn(7f, "MainMenu");
                }
                else
                {
                    fadeOutGamePad.fadeIn(7f, "MainMenu");
                }
            }
            else if (GameConfig.gameMode == GameMode.SINGLE_PLAYER)
            {
                if (player1score > GameConfig.highscoreSinglePlayer)
                {
                    GameConfig.gameState = GameState.HIGH_SCORE;
                    GameConfig.highscoreSinglePlayer = player1score;
                    // GameInit reads this key back at the next launch.
                    PlayerPrefs.SetInt("highscore_single", player1score);

                    SaveLoad.saveData();
                }
                else
                {
                    GameConfig.gameState = GameState.GAME_END;
                    if (!GameConfig.offTVmode)
                    {
                        fadeOut.fadeIn(5f, "MainMenu");
                    }
                    else
                    {
                        fadeOutGamePad.fadeIn(5f, "MainMenu");
                    }
                }
            }
            else if (GameConfig.gameMode == GameMode.TWO_PLAYER_COOP)
            {
                if (player1score > GameConfig.highscoreTwoPlayer)
                {
                    GameConfig.gameState = GameState.HIGH_SCORE;
                    GameConfig.highscoreTwoPlayer = player1score;
                    // Co-op compares player1score because updateBlockScore credits both co-op
                    // players to player 1.
                    PlayerPrefs.SetInt("highscore_coop", player1score);

                    SaveLoad.saveData();
                }
                else
                {
                    GameConfig.gameState = GameState.GAME_END;
                    if (!GameConfig.offTVmode)
                    {
                        fadeOut.fadeIn(5f, "MainMenu");
                    }
                    else
                    {
                        fadeOutGamePad.fadeIn(5f, "MainMenu");
                    }
                }
            }
        }
        
        // Kalles fra blokk-objektet når ballen treffer.
        public static void updateBlockScore(PLAYER player)
        {
            // Only player 2 in VS mode scores separately; in every other mode each hit goes to
            // player1score and player1blockHit. A hit within 10 seconds of the last earns 50,
            // within 20 earns 30, within 30 earns 20, and anything later earns 10, so 12.5 seconds
            // gives 30.
            if (player == PLAYER.PLAYER2 && GameConfig.gameMode == GameMode.TWO_PLAYER_VS)
            {
                if (player2blockHit <= 10)
                {
                    player2score += 50;
                }
                else if (player2blockHit <= 20)
                {
                    player2score += 30;
                }
                else if (player2blockHit <= 30)
                {
                    player2score += 20;
                }
                else
                {
                    player2score += 10;
                }
                // Resetting the timer starts the next bonus window.
                player2blockHit = 0;
            }
            else
            {
                if (player1blockHit <= 10)
                {
                    player1score += 50;
                }
                else if (player1blockHit <= 20)
                {
                    player1score += 30;
                }
                else if (player1blockHit <= 30)
                {
                    player1score += 20;
                }
                else
                {
                    player1score += 10;
                }
                player1blockHit = 0;
            }
        }
        
        private void checkBlocks()
        {
            GameObject[] gos;
            // Block turns off its collider but keeps its tagged object until its animation ends,
            // so the level completes only after the last block object is destroyed.
            gos = GameObject.FindGameObjectsWithTag("Block");
            if (gos == null || gos.Length < 1)
            {
                GameConfig.gameState = GameState.LEVEL_COMPLETE;
            }
        }
        
        private void launchBalls()
        {
            // Launches every active Ball in the scene, so modes with two balls start together.
            Ball[] balls = FindObjectsOfType<Ball>();
            foreach (Ball b in balls)
            {
                b.Launch();
            }
        }
    }
}
