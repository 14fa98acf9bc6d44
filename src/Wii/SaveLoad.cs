using UnityEngine;

using Breakout.Config;

namespace Breakout.Wii
{
	/// <summary>
	/// Stores the off TV flag and the high scores under the keys GameInit reads at startup.
	/// </summary>
	public static class SaveLoad
	{
		public static void saveData()
		{
			PlayerPrefs.SetInt("breakout_offtv", GameConfig.offTVmode ? 1 : 0);
			PlayerPrefs.SetInt("highscore_single", GameConfig.highscoreSinglePlayer);
			PlayerPrefs.SetInt("highscore_coop", GameConfig.highscoreTwoPlayer);

			// Write everything in PlayerPrefs to storage, volumes included
			PlayerPrefs.Save();
		}
	}
}
