using UnityEngine;

using Breakout.Config;
using Breakout.Wii;
using Breakout.GUI;

/**
 * Abstract button class can handle up / down movement between buttons
 */
namespace Breakout.MainMenu
{

	/// <summary>
	/// Menu button base; only the active button reads input and moves focus to its neighbour.
	/// </summary>
	public abstract class AbstractButton : MonoBehaviour {

		// Active button get input from the user
		public bool isActive = false;
		// Dont ask to continue to work with input
		private bool activated = false;

		// Movement between buttons, set up in Inspector if needed
		public AbstractButton UP;
		public AbstractButton DOWN;
		public AbstractButton LEFT;
		public AbstractButton RIGHT;

		// How this button work in TvMode
		// TV - only works in TV mode, OFF_TV only off tv mode, BOTH both modes
		public enum TVMODE {TV, OFF_TV, BOTH};
		public TVMODE tvMode = TVMODE.BOTH;

		private void Start () {
			initButton();
		}

		// Update is called once per frame
		private void Update () 
		{
			// Just get new input after activating
			if (activated) {
				// Skips the frame a button is activated, so the same press is not handled twice by
				// the newly active button.
				activated = false;
				return;
			}

			// No input on tv mode
			if (tvMode == TVMODE.OFF_TV && !GameConfig.offTVmode) return;

			// No input on off tv mode
			if (tvMode == TVMODE.TV && GameConfig.offTVmode) return;

			// Get input
			if(isActive)
			{
				// Focus moves only if a neighbour is set; otherwise the press falls through to the
				// next checks.
				if(Controller.anyControllerDown() && DOWN != null) {
					deactivateButton();
					DOWN.activateButton();
					inputDOWN();
				}
				else if(Controller.anyControllerUp() && UP != null) {
					deactivateButton();
					UP.activateButton();
					inputUP();
				}
				else if(Controller.anyControllerLeft() && LEFT != null) {
					deactivateButton();
					LEFT.activateButton();
					inputLEFT();
				}
				else if(Controller.anyControllerRight() && RIGHT != null) {
					deactivateButton();
					RIGHT.activateButton();
					inputRIGHT();
				}
				else if(Controller.anyControllerButtonA()) {
					// A and B are checked only when no direction moved focus this frame.
					inputENTER();
				}
				else if(Controller.anyControllerButtonB()) {
					inputESC();
				}
			}
		}

		// Called at startup, usually to activate first button on menu
		public virtual void initButton() {}

		// Call to make this the only active button
		public void activateButton() {
			// Does not deactivate other buttons; callers must do that.
			isActive = true;
			activated = true;
			buttonActivated();
		}

		// Make this button inactive and set back idle state
		public void deactivateButton() {
			isActive = false;
			activated = false;
			buttonDeactivated();
		}

		// Controller input handling, overrite these to get some action
		public virtual void inputLEFT() {}
		public virtual void inputRIGHT() {}
		public virtual void inputUP() {}
		public virtual void inputDOWN() {}
		public virtual void inputENTER() {}
		public virtual void inputESC() {}

		// Callbacks if you need it, overwrite to do stuff when button become active / idle
		public virtual void buttonActivated() {}
		public virtual void buttonDeactivated() {}
	}
}
