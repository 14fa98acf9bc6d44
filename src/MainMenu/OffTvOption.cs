using UnityEngine;
using UnityEngine.UI;

using Breakout.MainMenu;
using Breakout.Config;

namespace Breakout.MainMenu
{
	/// <summary>
	/// Menu option that shows and toggles off TV mode, storing it in PlayerPrefs.
	/// </summary>
	public class OffTvOption : TextButton
	{
		/** TextField display either "Disabled" or "Enabled" */
		public Text modeText;

		/** Called after change off / on tv mode */
		public OffTvMode offTvMode;

		public override void initButton()
		{
			base.initButton();

			// Missing key defaults to 0, shown as Disabled.
			if (PlayerPrefs.GetInt("breakout_offtv", 0) == 1)
			{
				modeText.text = "Enabled";
			}
			else
			{
				modeText.text = "Disabled";
			}
		}

		public override void inputENTER()
		{
			if (PlayerPrefs.GetInt ("breakout_offtv", 0) == 0) {
				modeText.text = "Enabled";
				// Save value in memory
				PlayerPrefs.SetInt ("breakout_offtv", 1);

				// Enable tv mode
				if (!GameConfig.offTVmode)
				{
					// swapMode is only called when the flag differs, keeping PlayerPrefs and
					// GameConfig in step.
					offTvMode.swapMode();
				}
			}
			else {
				modeText.text = "Disabled";
				// Save value in memory
				PlayerPrefs.SetInt ("breakout_offtv", 0);

				// Disable gamepad mode
				if (GameConfig.offTVmode)
				{
					offTvMode.swapMode();
				}
			}
		}

		/** Check saved value when menu become active and update text */
		public void OnEnable()
		{
			if (PlayerPrefs.GetInt("breakout_offtv", 0) == 1)
			{
				modeText.text = "Enabled";
			}
			else
			{
				modeText.text = "Disabled";
			}
		}
	}
}
