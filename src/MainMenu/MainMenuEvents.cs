using UnityEngine;
using UnityEngine.SceneManagement;

using Breakout.Config;
using Breakout.GUI;
using Breakout.Wii;

/**
 * Main menu event callbacks from TextButtons
 */
namespace Breakout.MainMenu
{
	/**
	 * Called when fading black out done, brings us back to menu
	 * Can't call methods from other classes using just callback
	 * from TextButton so we need this
	 */
	public class MainMenuEvents : MonoBehaviour
    {
		/** Fade to black component gameobject, set in inspector panel */
		public Fade fadeOut;
		public Fade fadeOutGamePad;

		/** Load these levels when selecting gamemode from menu, scene name in Inspector */
		public string singlePlayerLevel;
		public string twoPlayerCoopLevel;
		public string twoPlayerVsLevel;

		/// <summary>
		/// Saves the current options through SaveLoad.
		/// </summary>
		public void saveOptions()
		{
			SaveLoad.saveData();
		}

		/** Quit game, this will only work in built app, not Editor */
		public void quitGame()
		{
			Application.Quit ();
		}

		/** Single player game */
		public void startSinglePlayer() 
		{
			// Alert Controller.cs that a new game has started
			Controller.newGame();

			// Assign first player TV or dummy controller
			if(!GameConfig.offTVmode) {
				// In TV mode player one uses a TV controller; in off TV mode the GamePad.
				Controller.assignPlayer1Controller ();
			}
			else
			{
				Controller.assignPlayer1GamePad ();
			}

			// Set game to singlePlayer mode
			GameConfig.gameMode = Config.GameMode.SINGLE_PLAYER;
			startGame();
		}

		/** Show two player type selection menu */
		public void selectTwoPlayerCoop()
		{
			// Alert Controller.cs that a new game has started
			Controller.newGame();

			// Set gamemode
			GameConfig.gameMode = Config.GameMode.TWO_PLAYER_COOP;
		}
		/// <summary>
		/// Versus mode is only selected here; the game starts once player two's controller is
		/// chosen.
		/// </summary>
		public void selectTwoPlayerVs()
		{
			// Alert Controller.cs that a new game has started
			Controller.newGame();

			// Set gamemode
			GameConfig.gameMode = Config.GameMode.TWO_PLAYER_VS;
		}


		/**  Select player 1 tv/ gamepad and prompt for player 2 */

		public void playerOneControllerSelected()
		{
			Controller.assignPlayer1Controller ();
		}
		public void playerTwoControllerSelected()
		{
			// same mode is not allowed
			if (Controller.assignPlayer2Controller ()) {
				startGame ();
			}
		}

		/** Reset game score and level counters */
		private void resetGameStats() {
			// Every new game starts with 3 lives, zero scores and level 1.
			Game.GameManager.lives = 3;

			Game.GameManager.player1score = 0;
			Game.GameManager.player2score = 0;
			Game.GameManager.currentLevel = 1;
		}

		/// <summary>
		/// Fades the menu, blocks input, resets stats and loads the scene for the current game
		/// mode.
		/// </summary>
		private void startGame() {
			// Fade out menu
			if(!GameConfig.offTVmode) {
				fadeOut.fadeIn(1.0f, null);
			}
			else
			{
				fadeOutGamePad.fadeIn(1.0f, null);
			}

			// Disable all controls until we're in game scene
			Controller.disableInput = true;

			// Reset game stats before loading first level
			resetGameStats ();

			// Load game after fade in is complete
			if(GameConfig.gameMode == Config.GameMode.SINGLE_PLAYER) {
				// The load starts together with the one second fade, not after it.
				SceneManager.LoadSceneAsync(singlePlayerLevel);
			}
			else if(GameConfig.gameMode == Config.GameMode.TWO_PLAYER_COOP) {
				SceneManager.LoadSceneAsync(twoPlayerCoopLevel);
			}
			else if(GameConfig.gameMode == Config.GameMode.TWO_PLAYER_VS) {
				SceneManager.LoadSceneAsync(twoPlayerVsLevel);
			}
			else {
				Debug.Log("FEIL! Ugyldig game mode valgt, " + GameConfig.gameMode);
			}
		}
	}
}
