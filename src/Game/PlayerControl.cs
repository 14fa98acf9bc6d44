using Breakout.Config;
using Breakout.Wii;
using UnityEngine;

/**
 * Handles input for moving the player paddle.
 */
namespace Breakout.Game
{
	/// <summary>
	/// Paddle rotation with acceleration and deceleration, plus timed speed and size power ups;
	/// rotates this object, scales the child paddle's x only.
	/// </summary>
	public class PlayerControl : MonoBehaviour
	{
		/** Set value in Inspector panel */
		public PLAYER player;

		/** Speed in rotations per second paddle can rotate at max */
		public float maxRotationSpeed = 0.25f;

		/** How many rotations per second the speed increases with per second holding stick */
		private float acceleration = 2f;
		/** How many rotations per second the speed decreases with when stick is idle */
		private float deceleration = 2f;

		/** Reference to Paddle game object */
		public GameObject paddle;

		/** Current rotation speed of the paddle at the current moment in rotations per second */
		private float currentSpeed;

		/** Time left on an active power up changes the paddle max. rotation speed */
		private float rotationSpeedTimer = -1;
		/** Time left on an active power up that changes the paddle size */
		private float scaleTimer = -1;

		/** Default rotation speed of paddle when no power up is active */
		private float defaultRotationSpeed;
		/** Default size of paddle when no power up is active */
		private float defaultScale;
		/** When a size power up is activated this is changed to the new paddle size */
		private float targetScale;

		private void Start()
		{
			// Captured before any power up runs, so power ups always add to the Inspector value
			// rather than stacking on each other.
			defaultRotationSpeed = maxRotationSpeed;
			defaultScale = paddle.transform.localScale.x;
			targetScale = defaultScale;

			// Player two's control removes itself in single player mode, so one prefab can serve
			// every mode.
			if (player == PLAYER.PLAYER2 && GameConfig.gameMode == GameMode.SINGLE_PLAYER)
			{
				Destroy(gameObject);
			}
		}

		private void Update ()
		{
			if (GameConfig.gameState != GameState.PLAYING) return;

			// Handle power up effect timers first

			// Check if rotation speed power up is active and the time remaining
			if (rotationSpeedTimer > 0)
			{
				// A timer of -1 or less means inactive; a new pickup simply overwrites the
				// remaining time.
				rotationSpeedTimer -= Time.deltaTime;
				if (rotationSpeedTimer <= 0)
				{
					// No longer active, reset the rotation speed to default
					maxRotationSpeed = defaultRotationSpeed;
				}
			}
			// Then check if scale power up is active and the time remaining
			if(scaleTimer > 0)
			{
				scaleTimer -= Time.deltaTime;
				if(scaleTimer <= 0)
				{
					// No longer active, reset the scale to default
					targetScale = defaultScale;
				}
			}

			// Update the size of the paddle
			updateScale();

			// Rotate player paddle
			float moveDir = paddleMovement();
			if (!Mathf.Approximately(moveDir, 0))
			{
				// Key is pressed, increase the rotation speed up to maximum
				if (moveDir < 0)
				{
					// we're pushing joystick to the left

					// Check if we're decelerated to last direction
					if (!Mathf.Approximately(currentSpeed, 0) && currentSpeed > 0)
					{
						// Deceleration to last movement direction
						// Reset deceleration, and let the acceleration part
						// increase to new movement to next `if` below
						currentSpeed = 0;
					}
					else
					{
						// accelerate
						currentSpeed = currentSpeed - (acceleration * Time.deltaTime);
						// Clamp keeps speed within the current maximum, including after a speed
						// power up lowers it.
						if (currentSpeed < -maxRotationSpeed) currentSpeed = -maxRotationSpeed;
					}
				}
				else
				{
					// we're pushing joystick to the right

					// Check if we're decelerated to last direction
					if (!Mathf.Approximately(currentSpeed, 0) && currentSpeed < 0)
					{
						// Deceleration to last movement direction
						// Reset deceleration, and let the acceleration part
						// increase to new movement to next `if` below
						currentSpeed = 0;
					}
					else
					{
						// With acceleration 2 at 60 fps, speed grows about 0.033 per frame,
						// reaching the default maximum 0.25 in about 8 frames.
						currentSpeed = currentSpeed + (acceleration * Time.deltaTime);
						if (currentSpeed > maxRotationSpeed) currentSpeed = maxRotationSpeed;
					}
				}
			}
			else {
				// key not pressed, decrease speed if we're not at 0 already

				// Moving left
				if(!Mathf.Approximately(currentSpeed, 0) && currentSpeed < 0)
				{
					// decelerate
					currentSpeed = currentSpeed + (deceleration * Time.deltaTime);
					// Clamp to zero so deceleration never overshoots into the opposite direction.
					if (currentSpeed > 0) currentSpeed = 0;
				}
				// Moving right
				else if(!Mathf.Approximately(currentSpeed, 0) && currentSpeed > 0)
				{
					// decelerate
					currentSpeed = currentSpeed - (deceleration * Time.deltaTime);
					if (currentSpeed < 0) currentSpeed = 0;
				}
			}

			// actually rotate the player
			if (!Mathf.Approximately (currentSpeed, 0)) {
				// Speed is in rotations per second, so 0.25 turns 90 degrees per second; the sign
				// is flipped so stick left gives positive counterclockwise speed visually.
				transform.Rotate(Vector3.up, -currentSpeed * 360 * Time.deltaTime);
			}
		}

		// Returns -1 if pressing key left, 1 if pressing key right, else 0
		private float paddleMovement() {
			string moveX;
			string moveY;

			// Axis names must exist in Controller input mapping; anything not PLAYER1 reads player
			// two's axes.
			if (this.player == PLAYER.PLAYER1) {
				moveX = "PLAYER1_axisX";
				moveY = "PLAYER1_axisY";
			} else {
				moveX = "PLAYER2_axisX";
				moveY = "PLAYER2_axisY";
			}

			float horizontalAxis = Controller.getAxis(moveX);
			float verticalAxis = Controller.getAxis(moveY);

			// Get input from gamepad / keyboard
			if (horizontalAxis < 0 && !Mathf.Approximately(horizontalAxis, 0))
			{
				// Move left
				return -1;
			}
			else if (horizontalAxis > 0 && !Mathf.Approximately(horizontalAxis, 0))
			{
				// Move right
				return 1;
			}
			else if(verticalAxis < 0 && !Mathf.Approximately(verticalAxis, 0))
			{
				// Move right
				return 1;
			}
			else if (verticalAxis > 0 && !Mathf.Approximately(verticalAxis, 0))
			{
				// Move left
				return -1;
			}

			// Not moving
			return 0;
		}

		/** Check if scaling power up is active and adjust paddle with to target size */
		private void updateScale()
		{
			// Abort if target size and paddle size is the same
			if(Mathf.Approximately(targetScale, paddle.transform.localScale.x)) return;

			// Scale changes by one unit per second, so growing from 1.0 to 1.3 takes 0.3 seconds.
			float speed = 1f;
			float size = paddle.transform.localScale.x;

			if(targetScale < paddle.transform.localScale.x)
			{
				size = paddle.transform.localScale.x - (Time.deltaTime * speed);
				if(size < targetScale) size = targetScale;
			}
			else if(targetScale > paddle.transform.localScale.x)
			{
				size = paddle.transform.localScale.x + (Time.deltaTime * speed);
				if(size > targetScale) size = targetScale;
			}

			Vector3 scale = new Vector3(size, paddle.transform.localScale.y, paddle.transform.localScale.z);
			paddle.transform.localScale = scale;
		}


		/** Called from power up game objects when hit by player to change paddle rotation speed */
		public void speedPowerUp(float speed, float timer)
		{
			// Values are offsets from the default, so speed 0.2 gives a maximum of 0.45 from the
			// default 0.25.
			maxRotationSpeed = defaultRotationSpeed + speed;
			rotationSpeedTimer = timer;
		}

		/** Called from power up game objects when hit by player to change paddle size  */
		public void sizePowerUp(float xSize, float timer)
		{
			// A negative offset larger than the default scale would give a zero or negative target
			// width.
			targetScale = defaultScale + xSize;
			scaleTimer = timer;
		}
	}
}
