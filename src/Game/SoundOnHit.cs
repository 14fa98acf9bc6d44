using UnityEngine;
using Breakout.Config;

/**
 * Play sound when this object is hit or collides with something, used on power ups and blocks.
 */
namespace Breakout.Game {

	/// <summary>
	/// Required component guarantees GetComponent below finds the sound.
	/// </summary>
	[RequireComponent(typeof(VolumeAdjust))]
	public class SoundOnHit : MonoBehaviour {
		
		/** Check for collisions with other game objects, play sound if colliding */
		public void OnCollisionEnter(Collision c) {
			// Plays on every collision, with no filtering on what was hit.
			VolumeAdjust sound = gameObject.GetComponent<VolumeAdjust>();

			sound.play();
		}
	}
}
