using UnityEngine;

using Breakout.Config;

namespace Breakout.Game
{
	/// <summary>
	/// Routes the game camera and GUI to either the TV or the GamePad display at scene start.
	/// </summary>
	public class TvModeSetup : MonoBehaviour
	{
		/** Camera used by TV player view, set through Inspector */
		public Camera gameCamera;
		/** dummy camera when in GamePad mode, set through Inspector */
		public Camera dummyCamera;

		/** Main GUI canvas with score, power up etc. visible in TV mode */
		public GameObject guiTv;
		/** Smaller GUI canvas visible in GamePad mode */
		public GameObject guiGamePad;
		/** Only enabled in off TV mode, contains info screnn about off tv mode (green screen) */
		public GameObject offTvModeMsg;

		void Start ()
		{
			if (GameConfig.offTVmode) {
				guiTv.gameObject.SetActive(false);
				guiGamePad.gameObject.SetActive(true);
				offTvModeMsg.gameObject.SetActive(true);

				// The dummy camera takes the other display so it is still drawn to.
				gameCamera.targetDisplay = 1; // 1 - GamePad mode, 0 - TV mode
				dummyCamera.targetDisplay = 0;
			}
			else {
				guiTv.gameObject.SetActive(true);
				guiGamePad.gameObject.SetActive(false);
				offTvModeMsg.gameObject.SetActive(false);

				gameCamera.targetDisplay = 0; // 1 - GamePad mode, 0 - TV mode
				dummyCamera.targetDisplay = 1;
			}
		}
	}
}
