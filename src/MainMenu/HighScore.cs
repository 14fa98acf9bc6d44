using UnityEngine;

using Breakout.Config;
using UnityEngine.UI;

/**
 * Menu highscore.
 * Toggle between single- and two player highscore every 7 seconds, hardcoded
 * because of lazyness :)
 */
namespace Breakout.MainMenu
{
	/// <summary>
	/// Alternates the displayed highscore between single and two player every 7 seconds.
	/// </summary>
	public class HighScore : MonoBehaviour
	{
		public Text singlePlayer;
		public Text twoPlayer;

		public Text score;

		// Counts down to zero,
		private float countdown;
		// If true we show two player highscore instead
		private bool showCoopScore;

		private void Start()
		{
			// Updating highscore takes place somewhere else,
			// this is just to show it in the menu
			countdown = 7;
			showCoopScore = false;

			updateHighScore();
		}

		private void Update()
		{
			// Countdown toggle between singleplayer and tvoplayer highscore
			countdown -= Time.deltaTime;
			if(countdown <= 0)
			{
				// 7 seconds old version of countdown :)
				countdown = 7;

				// Flip bool
				showCoopScore = !showCoopScore;

				updateHighScore();
			}
		}

		/** Toggle between singleplayer and twoplayer highscore */
		private void updateHighScore()
		{
			if(showCoopScore)
			{
				singlePlayer.gameObject.SetActive(false);
				twoPlayer.gameObject.SetActive(true);

				// D6 pads to six digits, so 420 shows as 000420.
				score.text = GameConfig.highscoreTwoPlayer.ToString("D6");
			}
			else
			{
				singlePlayer.gameObject.SetActive(true);
				twoPlayer.gameObject.SetActive(false);

				score.text = GameConfig.highscoreSinglePlayer.ToString("D6");
			}
		}
	}
}
