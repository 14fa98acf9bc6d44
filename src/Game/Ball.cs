using Breakout.Config;
using UnityEngine;

namespace Breakout.Game
{
	/// <summary>
	/// Player ball, moved by its Rigidbody at the current speed, with a timed speed power up.
	/// </summary>
	public class Ball : MonoBehaviour
	{
		/** Owner of the ball, set in Inspector panel */
		public PLAYER player;

		/** Speed in units per second, set in Inspector panel */
		public float speed = 30f;

		/** Time left on an active power up that changes the ball speed */
		private float speedTimer = -1;
		/** Speed when no power up is active */
		private float defaultSpeed;

		private void Start()
		{
			defaultSpeed = speed;
		}

		private void Update()
		{
			if (speedTimer > 0)
			{
				speedTimer -= Time.deltaTime;
				if (speedTimer <= 0)
				{
					// No longer active, reset the speed to default
					speed = defaultSpeed;
				}
			}

			// Bounces only turn the ball, it keeps moving at the current speed
			Rigidbody body = GetComponent<Rigidbody>();
			if (body.velocity.magnitude > 0)
			{
				body.velocity = body.velocity.normalized * speed;
			}
		}

		/** Called from GameManager when the countdown is over, sets the ball moving */
		public void Launch()
		{
			GetComponent<Rigidbody>().velocity = transform.forward * speed;
		}

		/** Called from power up game objects, the speed is an offset from the default */
		public void speedUpPowerUp(float speed, float timer)
		{
			this.speed = defaultSpeed + speed;
			speedTimer = timer;
		}
	}
}
