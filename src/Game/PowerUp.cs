using Breakout.Config;
using UnityEngine;

namespace Breakout.Game {
	/// <summary>
	/// Pickup on the paddle applying one effect, or expiring after lifeTime seconds.
	/// </summary>
	public class PowerUp : MonoBehaviour {

		/** Power-Up type */
		public enum PowerupType {
			PADDLE_SIZE_INCREASE,
			PADDLE_SIZE_DECREASE,
			PADDLE_SPEED_INCREASE,
			PADDLE_SPEED_DECREASE,
			BALL_SPEED,
			EXTRA_TIME,
			ONE_UP,
		}

		/** Type of power-up, value set in Inspector panel */
		public PowerupType powerUpType;

		/** Play this when player first pick up power-up */
		public GameObject pickUpEffect;
		/** Sound played when picking up power up, optional */
		public VolumeAdjust pickUpSound;

		/** Load this on the power-up object when it's removed for some reason */
		public GameObject destroyEffect;
		/** Sound played when powerup is destroyed */
		public VolumeAdjust destroySound;

		/** Seconds until power up is removed from level */
		public float lifeTime = 10.0f;


		private void Update() {
			//Destroy the power-up after a set life time
			lifeTime -= Time.deltaTime;
			if (lifeTime <= 0) {
				//Play effect, if it exists
				if (destroyEffect != null) {
					Instantiate(destroyEffect, transform.position, transform.rotation);
				}
				//Play sound, if it exists
				if (destroySound != null) {
					// The sound object is detached so it keeps playing after this power up is
					// destroyed, and removed itself after 5 seconds.
					destroySound.gameObject.transform.parent = null;
					destroySound.play();
					Destroy (destroySound.gameObject, 5);
				}

				//Destroy the power-up
				Destroy (gameObject);
			}
		}


		private void OnCollisionEnter(Collision c) {
			//Check if we're hitting the player paddle
			if (string.Compare(c.gameObject.tag, "Paddle") != 0) return;

			// Abort if game is not playing, we can end up here if ball just missed last block and game is mostly over
			if (GameConfig.gameState != GameState.PLAYING) return;

			// Assumes the paddle collider is a direct child of the object holding PlayerControl.
			PlayerControl playerControl = c.transform.parent.GetComponent<PlayerControl>();

			if(playerControl == null) {
				Debug.Log("Feil! Finner ikke PlayerControl objektet.");
				return;
			}

			//Play effect, if it exists
			if (pickUpEffect != null) {
				// Effects are spawned at this position before this object is destroyed.
				Instantiate(pickUpEffect, transform.position, transform.rotation);
			}
			//Play sound, if it exists
			if (pickUpSound != null) {
				pickUpSound.gameObject.transform.parent = null;
				pickUpSound.play();
				Destroy (pickUpSound.gameObject, 5);
			}

			//Destroy the power-up when collected
			Destroy(gameObject);

			//Handle powerup effects
			switch (powerUpType) {
			case PowerupType.PADDLE_SIZE_DECREASE:    //Decrease paddle size for a few seconds
				// Size changes of -0.2 and +0.3 are added to the default scale for 30 seconds.
				playerControl.sizePowerUp (-0.2f, 30f);
			break;
			case PowerupType.PADDLE_SIZE_INCREASE:    //Increase paddle size for a few seconds
				playerControl.sizePowerUp (0.3f, 30f);
			break;
			case PowerupType.PADDLE_SPEED_DECREASE:    //Decrease paddle speed for a few seconds
				playerControl.speedPowerUp (-0.15f, 30f);
			break;
			case PowerupType.PADDLE_SPEED_INCREASE:    //Increase paddle speed for a few seconds
				playerControl.speedPowerUp (0.2f, 30f);
			break;
			case PowerupType.BALL_SPEED:    //Increase ball speed for a few seconds
				// Ball speed effect goes to balls matching the collecting player, chosen by the
				// rules in ballSpeed.
				ballSpeed (playerControl.player);
			break;
			case PowerupType.EXTRA_TIME:    //Give additional 1 minute
				GameManager.currentGameTime += 60;
				break;
			case PowerupType.ONE_UP:    //One extra life
				GameManager.lives++;
				break;
			}
		}


		/** Helper to find all balls from either the single player or two player on powerup pickup */
		private void ballSpeed(PLAYER player)
		{
			// Get both balls in two player mode, else set player to PLAYER1
			if (GameConfig.gameMode != GameMode.TWO_PLAYER_VS) {     //singleplayer and two player coop, only collect upgrade for ball on same side.
				// Outside versus mode only PLAYER1 balls are sped up, whoever picked up the power
				// up.
				player = PLAYER.PLAYER1;
			}

			// Find all balls
			Ball[] balls = FindObjectsOfType<Ball>();
			foreach(Ball ball in balls)
			{
				// Call powerup method on ball if it's on the same player as has power up
				if(ball.player == player)
				{
					// Every matching ball gets the same 30 and 30 arguments.
					ball.speedUpPowerUp (30f, 30f);
				}
			}
		}
	}
}
