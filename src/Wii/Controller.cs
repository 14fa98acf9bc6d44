using UnityEngine;

/**
 * Wii U controllers: the GamePad and the TV controllers (Wii Remotes), read through the input
 * names "GamePad_A", "Remote1_axisX" ...
 */
namespace Breakout.Wii
{
	/// <summary>
	/// Buttons pressed on any controller, and the axes of the controller assigned to each player.
	/// </summary>
	public static class Controller
	{
		/** Every input reads as nothing while this is true */
		public static bool disableInput = false;

		/** Controllers in the order they are read */
		private static readonly string[] controllers = { "GamePad", "Remote1", "Remote2" };

		/** The controller that pressed the last button */
		private static string lastController = "GamePad";

		/** Controllers assigned to the players, null until assigned */
		private static string player1Controller;
		private static string player2Controller;

		/** A new game starts with no controllers assigned */
		public static void newGame()
		{
			player1Controller = null;
			player2Controller = null;
		}

		public static void assignPlayer1Controller()
		{
			player1Controller = lastController;
		}

		public static void assignPlayer1GamePad()
		{
			player1Controller = "GamePad";
		}

		/** Returns false if the last used controller is player 1's */
		public static bool assignPlayer2Controller()
		{
			if (lastController == player1Controller) return false;

			player2Controller = lastController;
			return true;
		}

		/** Axis like "PLAYER1_axisX" read from the controller assigned to that player */
		public static float getAxis(string axis)
		{
			string[] names = axis.Split('_');
			string controller = names[0] == "PLAYER1" ? player1Controller : player2Controller;
			if (disableInput || controller == null) return 0;

			return Input.GetAxis(controller + "_" + names[1]);
		}

		public static bool anyControllerUp() { return anyButtonDown("Up"); }
		public static bool anyControllerDown() { return anyButtonDown("Down"); }
		public static bool anyControllerLeft() { return anyButtonDown("Left"); }
		public static bool anyControllerRight() { return anyButtonDown("Right"); }
		public static bool anyControllerButtonA() { return anyButtonDown("A"); }
		public static bool anyControllerButtonB() { return anyButtonDown("B"); }
		public static bool anyControllerButtonPlus() { return anyButtonDown("Plus"); }
		public static bool anyControllerButtonMinus() { return anyButtonDown("Minus"); }

		/** True if the button went down this frame on any controller, which becomes the last used */
		private static bool anyButtonDown(string button)
		{
			if (disableInput) return false;

			foreach (string controller in controllers)
			{
				if (Input.GetButtonDown(controller + "_" + button))
				{
					lastController = controller;
					return true;
				}
			}
			return false;
		}
	}
}
