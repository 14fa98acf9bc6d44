using UnityEngine;
using UnityEngine.UI;

using Breakout.Config;

namespace Breakout.MainMenu
{
	/// <summary>
	/// Text button changing music or sound effect volume in steps of 10, stored in PlayerPrefs as 0
	/// to 100.
	/// </summary>
	public class VolumeButton : TextButton
	{
		/** Component with current game track or sound effect */
		public VolumeAdjust sound;

		/** Are we handling musing or sound effect volume?  */
		public bool isMusicVolume;

		/** GUI component updated with percent value of current volume  */
		public Text volumeInfo;

		public override void inputLEFT()
		{
			int value;
			if (isMusicVolume) {
				
				// Down 10%, must be savedata in memory already
				value = PlayerPrefs.GetInt ("breakout_music_volume", GameConfig.DEFAULT_MUSIC_VOLUME);
				value -= 10;
				// Clamp at 0, so 5 becomes 0 rather than -5.
				if (value < 0) value = 0;

				// Save value in memory
				PlayerPrefs.SetInt ("breakout_music_volume", value);

				// Update current volume on track
				sound.updateVolume();
			}
			else {
				// Down 10%, must be savedata in memory already
				value = PlayerPrefs.GetInt ("breakout_sound_volume", GameConfig.DEFAULT_SFX_VOLUME);
				value -= 10;
				if (value < 0) value = 0;

				// Save value in memory
				PlayerPrefs.SetInt ("breakout_sound_volume", value);

				// Play sound effect so user can hear the difference between 0, 10, 20 etc.
				sound.play();
			}

			// Update display value
			updateVolumeInfo();
		}

		public override void inputRIGHT()
		{
			int value;
			if (isMusicVolume) {
				// Up 10%, must be savedata in memory already
				value = PlayerPrefs.GetInt ("breakout_music_volume", GameConfig.DEFAULT_MUSIC_VOLUME);
				value += 10;
				// Clamp at 100, so 95 becomes 100.
				if (value > 100) value = 100;

				// Save value in memory
				PlayerPrefs.SetInt ("breakout_music_volume", value);

				// Update current volume on track
				sound.updateVolume();
			}
			else {
				// Up 10%, must be savedata in memory already
				value = PlayerPrefs.GetInt ("breakout_sound_volume", GameConfig.DEFAULT_SFX_VOLUME);
				value += 10;
				if (value > 100) value = 100;

				// Save value in memory
				PlayerPrefs.SetInt ("breakout_sound_volume", value);

				// Play sound effect so user can hear the difference between 0, 10, 20 etc.
				sound.play();
			}

			// Update display value
			updateVolumeInfo();
		}

		public override void initButton()
		{
			base.initButton ();
			// Runs after the base init so the shown percent matches the stored value when the menu
			// opens.
			updateVolumeInfo();
		}

		private void updateVolumeInfo()
		{
			int value;
			if (isMusicVolume) {
				value = PlayerPrefs.GetInt ("breakout_music_volume", GameConfig.DEFAULT_MUSIC_VOLUME);
			}
			else {
				value = PlayerPrefs.GetInt ("breakout_sound_volume", GameConfig.DEFAULT_SFX_VOLUME);
			}

			// Shows the stored integer, for example 70 as 70%.
			volumeInfo.text = value + "%";
		}
	}
}
