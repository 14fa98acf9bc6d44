/*
 * Shows the in-game HUD and the state messages, reading only static values from GameManager and
 * GameConfig. Start hides widgets that don't apply to the current mode and shows the level banner.
 * Update refreshes every counter each frame, then switches message objects on or off from
 * GameConfig.gameState. Every text comes as a pair ending in 1 and 2, and both get the same
 * content.
 */
using UnityEngine;
using UnityEngine.UI;
using Breakout.Config;
using Breakout.Game;

namespace Breakout.GUI
{
    public class GameGui : MonoBehaviour
    {
        /// <summary>
        ///     Inneholder tekst for antall liv, nivå, score, tidsbonus, etc.
        /// </summary>
        public Text lives1;
        public Text lives2;
        public Text time1;
        public Text time2;
        public Text player1score1;
        public Text player1score2;
        public Text player2score1;
        public Text player2score2;
        
        public Text levelMsg1;
        public Text levelMsg2;
        public GameObject timeoutMsg;
        public GameObject gameOverMsg;
        public GameObject levelCompleteMsg;
        public Text timeBonus1;
        public Text timeBonus2;
        public Text totalScore1;
        public Text totalScore2;
        public GameObject gameCompleteMsg;
        
        public GameObject highScoreMsg;
        public Text highscorePoints1;
        public Text highscorePoints2;
        
        public GameObject vsModeMsg;
        public Text vsModeLoser1;
        public Text vsModeLoser2;
        public Text vsModeWinner1;
        public Text vsModeWinner2;

        void Start()
        {
            // Fill the texts before the first frame so the starting values appear at once.
            updateGui();

            // Only the copy ending in 1 is hidden for each mode; the copies ending in 2 stay
            // active.
            switch (GameConfig.gameMode)
            {
                case GameMode.SINGLE_PLAYER:
                    player2score1.gameObject.SetActive(false);
                    break;
                case GameMode.TWO_PLAYER_VS:
                    lives1.gameObject.SetActive(false);
                    time1.gameObject.SetActive(false);
                    break;
                case GameMode.TWO_PLAYER_COOP:
                    player2score1.gameObject.SetActive(false);
                    break;
            }

            // currentLevel is static in GameManager, so it carries over from the previous scene.
            levelMsg1.text = "Level " + GameManager.currentLevel;
            levelMsg2.text = "Level " + GameManager.currentLevel;
            levelMsg1.gameObject.SetActive(true);
        }

        void Update()
        {   
            // Counters are refreshed in every state, so a score or time change shows on the next
            // frame.
            updateGui();
            
            switch (GameConfig.gameState)
            {
                // The banner shown in Start stays up through GameManager's start countdown and is
                // hidden once play begins.
                case GameState.PLAYING:
                    levelMsg1.gameObject.SetActive(false);
                    break;
                // Timeout and game over share the screen, so each case hides the other message.
                case GameState.TIMEOUT:
                    timeoutMsg.gameObject.SetActive(true);
                    gameOverMsg.gameObject.SetActive(false);
                    break;
                case GameState.GAME_OVER:
                    timeoutMsg.gameObject.SetActive(false);
                    gameOverMsg.gameObject.SetActive(true);
                    break;
                case GameState.LEVEL_COMPLETE_SCREEN:
                    levelCompleteMsg.SetActive(true);
                
                    // The bonus appears only in the modes where GameManager adds it. Because this
                    // runs every frame, Total Score soon shows player1score with the bonus already
                    // added.
                    if (GameConfig.gameMode == GameMode.SINGLE_PLAYER || GameConfig.gameMode == GameMode.TWO_PLAYER_COOP)
                    {
                        timeBonus1.gameObject.SetActive(true);
                        totalScore1.gameObject.SetActive(true);
                
                        // The cast truncates, so 37.8 seconds left shows "Time Bonus 37 x 10 =
                        // 370", which matches what GameManager adds.
                        timeBonus1.text = "Time Bonus " + (int)GameManager.currentGameTime + " x 10 = " +
                                 (int)GameManager.currentGameTime * 10;
                        timeBonus2.text = "Time Bonus " + (int)GameManager.currentGameTime + " x 10 = " +
                                 (int)GameManager.currentGameTime * 10;
                        
                        totalScore1.text = "Total Score: " + GameManager.player1score;
                        totalScore2.text = "Total Score: " + GameManager.player1score;
                    }
                    else
                    {
                        timeBonus1.gameObject.SetActive(false);
                        totalScore1.gameObject.SetActive(false);
                    }
                
                    break;
                case GameState.GAME_COMPLETE:
                    levelCompleteMsg.SetActive(false);

                    // VS mode has three outcomes from comparing the two scores: a win for player
                    // 1, a win for player 2, or a draw.
                    if (GameConfig.gameMode == GameMode.TWO_PLAYER_VS)
                    {
                        vsModeMsg.SetActive(true);

                        // For example, 420 against 380 names player 1 the winner.
                        if (GameManager.player1score > GameManager.player2score)
                        {
                            vsModeLoser1.text = "The weakling PLAYER 2 was defeated";
                            vsModeLoser2.text = "The weakling PLAYER 2 was defeated";
                            vsModeWinner1.text = "PLAYER 1 Wins";
                            vsModeWinner2.text = "PLAYER 1 Wins";
                        }
                        else if (GameManager.player1score < GameManager.player2score)
                        {
                            vsModeLoser1.text = "The weakling PLAYER 1 was defeated";
                            vsModeLoser2.text = "The weakling PLAYER 1 was defeated";
                            vsModeWinner1.text = "PLAYER 2 Wins";
                            vsModeWinner2.text = "PLAYER 2 Wins";
                        }
                        else
                        {
                            vsModeLoser1.text = "Unbelievable! You got the same score";
                            vsModeLoser2.text = "Unbelievable! You got the same score";
                            vsModeWinner1.text = "It's a draw!";
                            vsModeWinner2.text = "It's a draw!";
                        }
                    }
                    else
                    {
                        gameCompleteMsg.SetActive(true);
                    }
                    break;
                // The points shown are the new record that GameManager has just stored for
                // single-player or co-op.
                case GameState.HIGH_SCORE:
                    gameOverMsg.SetActive(false);
                    gameCompleteMsg.SetActive(false);
                
                    highScoreMsg.SetActive(true);
                
                    highscorePoints1.text = GameManager.player1score + " points";
                    highscorePoints2.text = GameManager.player1score + " points";
                    break;
            }
        }

        /// <summary>
        /// Writes all counters, hidden ones included, so a widget shows current values whenever it
        /// is made visible.
        /// </summary>
        private void updateGui()
        {
            lives1.text = "Lives: " + GameManager.lives;
            lives2.text = "Lives: " + GameManager.lives;
            // Remaining time is truncated, so 12.9 shows as 12.
            time1.text = "Time: " + (int) GameManager.currentGameTime;
            time2.text = "Time: " + (int) GameManager.currentGameTime;

            player1score1.text = "Score: " + GameManager.player1score;
            player1score2.text = "Score: " + GameManager.player1score;
            player2score1.text = "Score: " + GameManager.player2score;
            player2score2.text = "Score: " + GameManager.player2score;
        }
    }
}
