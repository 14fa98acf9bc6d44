using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

using Breakout.Game;

/**
 * Game menu text button, callback using UnityEvent
 * Can activate new child menu.
 */
namespace Breakout.MainMenu
{
	/// <summary>
	/// Text button that changes color with its state and can run callbacks or open a child menu.
	/// </summary>
	[RequireComponent(typeof(Text))]
	public class TextButton : AbstractButton
    {
		/** Color on Text for active and inactive (normal) button text */
		public Color activeColor;
		public Color inactiveColor;
		
		/** Activates new child menu, set in the Inspector panel */
		public PanelActivator activateMenu;

		// Text component whose color is changed
		private Text tekst;

		/** Called when enter is pressed while this button is active, set method(s) in Inspector panel*/
		public UnityEvent onEnterCallback;
		/** Did we calle Init once? */
		private bool initCalled = false;

		// Called when menu button is activated by user, call method on it if it's been set
		public override void inputENTER()
		{
			// Callbacks run before the child menu is opened.
			onEnterCallback.Invoke ();

			// If a new menu is setup, enable it
			if(activateMenu != null)
				activateMenu.activatePanel();
		}

		// onActivate for text buttons, set active text color
		public override void buttonActivated()
		{
			// Activation may come before Start, so the Text component is fetched here first.
			initButton();
			tekst.color = activeColor;
		}

		// onDeactivate for buttons, set passive text color
		public override void buttonDeactivated()
		{
			// did we call init yet?
			initButton();
			tekst.color = inactiveColor;
		}

		// get component, force button state to be set if component not set in start yet
		public override void initButton()
		{
			// Make sure we're  called only once per session
			if (initCalled) return;
			// Set before calling activateButton or deactivateButton, which call initButton again;
			// without this it would recurse forever.
			initCalled = true;
			
			tekst = gameObject.GetComponent<Text>();
			if(isActive) {
				activateButton();
			} else {
				deactivateButton();
			}
		}
    }
}
