using UnityEngine;
using UnityEngine.Events;

using Breakout.Wii;
using Breakout.Config;

/**
 * Game menu panel abstraction. Handles activation / deactivation of menu panels with buttons.
 */
namespace Breakout.MainMenu
{
	/// <summary>
	/// Menu panel that owns its buttons and handles going back with B.
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	public class PanelActivator : MonoBehaviour
    {
		/** Active button when this pannel is active */
		public bool isActive = false;
		// Workaround: button state only changes in update, need to wait
		// for next frame before new menu button input is allowed
		private bool activated = false;

		/** All buttons on this pannel, get reference in Inspector */
		public AbstractButton activeButton;
		public AbstractButton[] buttonList;

		/** Hide this menu when activated, usually the previous menu */
		public PanelActivator hideMenuOnActivate;
		/** Back to previous menu, bottom in Inspector panel */
		public PanelActivator goBackMenu;

		/** remember last input */
		public bool rememberLastButton;
		private AbstractButton lastButton;

		/** Callback function when GO BACK is pressed */
		public UnityEvent goBackCallback;
		private bool isIgnoreGoBack = false;


		private void Start() {
			activatePanel();
		}

		private void Update() {
			// Skips the frame the panel became active so the same B press does not go back again.
			if (activated) {
				activated = false;
				return;
			}

			if (rememberLastButton) {
				// Save a record of last active button

				if (activeButton != null && activeButton.isActive) {
					lastButton = activeButton;
				}
				else {
					// With several active buttons the last one in the list is remembered.
					foreach(AbstractButton b in buttonList) {
						if (b.isActive) {
							lastButton = b;
						}
					}
				}
			}

			if (Controller.anyControllerButtonB() && !isIgnoreGoBack) {
				// Resume to previous menu
				if (goBackMenu != null) {
					// Activate the previous menu first; deactivating this panel then disables this
					// object.
					goBackMenu.activatePanel();
					deactivatePanel();
				}
				
				// Optional callback
				if (goBackCallback != null) {
					goBackCallback.Invoke();
				}
			}
		}

		/** Activate menu and buttons, hide previous menu */
		public void activatePanel()
		{
			isActive = true;
			activated = true;
			// Reset on each activation, so B goes back again until a button asks to ignore it.
			isIgnoreGoBack = false;

			if (hideMenuOnActivate != null) {
				hideMenuOnActivate.deactivatePanel();
			}

			if (activeButton != null) {
				// Activate only first button if we don't have a record of last input
				if (!rememberLastButton || lastButton == null) {
					// Buttons in buttonList are deactivated after this, so activeButton should not
					// also be listed.
					activeButton.activateButton ();
				}
			}

			// Deactivate the rest of the buttons
			foreach(AbstractButton b in buttonList) {
				b.deactivateButton();
			}

			if (rememberLastButton && lastButton != null) {
				// Remembered button is restored last, after every listed button was deactivated.
				lastButton.activateButton();
			}
			
			// Make sure we're visible
			transform.gameObject.SetActive(true);
		}

		/** Disable and hide the menu */
		public void deactivatePanel() {
			isActive = false;
			activated = false;

			// Cleared first and refilled only with a button active when hidden, so focus is
			// restored on reopen.
			lastButton = null;

			if (activeButton != null) {
				if (rememberLastButton && activeButton.isActive) {
					lastButton = activeButton;
				}
				activeButton.deactivateButton();
			}
			foreach(AbstractButton b in buttonList) {
				if (rememberLastButton && b.isActive) {
					lastButton = b;
				}
				b.deactivateButton();
			}

			// Hidden last, after buttons have reset their state.
			transform.gameObject.SetActive(false);
		}

		/** 
		 * This can be used by buttons when they want to ignore 
		 * the goBackMenu input when this menu is active 
		 **/
		public void ignoreGoBackInput() {
			isIgnoreGoBack = true;
		}
	}
}
