using UnityEngine;

using Breakout.Config;
using UnityEngine.EventSystems;

/**
 * Handles when off tv mode is enabled/ disabled, with callbacks.
 *
 * Initial mode is loaded from save data, default to GameConfig.offTVmode in C#
 **/
namespace Breakout.MainMenu
{
	/// <summary>
	/// Swaps between TV menu and GamePad menu panels to match the off TV mode flag.
	/// </summary>
	public class OffTvMode : MonoBehaviour
	{
		/** Tv mode menu panel */
		public GameObject tvMenu;

		/** Server up info panel for gamepad */
		public GameObject offTvInfoScreen;

		/** Main menu panel for game pad controller */
		public GameObject offTvMenu;

		/** Set panels to default status on menu load, init mode read from persistent data */
		private void Start()
		{
			if(GameConfig.offTVmode) {
				offTvMenu.SetActive(true);
				offTvInfoScreen.SetActive(true);
				tvMenu.SetActive(false);
			} else {
				tvMenu.SetActive(true);
				offTvMenu.SetActive(false);
				offTvInfoScreen.SetActive(false);
			}
		}

		// Callback from activate button
		public void swapMode()
		{
			// Flip the mode.
			GameConfig.offTVmode = !GameConfig.offTVmode;

			// Swap panels when swapping input mode
			if(GameConfig.offTVmode) {
				offTvMenu.SetActive(true);
				offTvInfoScreen.SetActive(true);
				tvMenu.SetActive(false);
			} else {
				tvMenu.SetActive(true);
				offTvMenu.SetActive(false);
				offTvInfoScreen.SetActive(false);
			}

			// Save off tv mode
			Breakout.Wii.SaveLoad.saveData();
		}
	}
}
