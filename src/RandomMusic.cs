/*
 * Plays the tracks in musikk in random order, and Update picks a different track when the current
 * one stops. The pause flag stops this automatic advance, and with oneShot set only the first pick
 * is played. stop and play also switch the GameObject off and on.
 */
using UnityEngine;

namespace Breakout
{
    public class RandomMusic : MonoBehaviour
    {
        public VolumeAdjust[] musikk;
        private int currentTrack = -1;
        
        public bool oneShot;
        public bool autoPlay;
        
        private bool pause;
        
        void Start()
        {
            if (autoPlay)
            {
                pause = false;
                playRandom();
            }
            else
            {
                pause = true;
            }
        }
        
        void Update()
        {
            // VolumeAdjust counts a clip that is still loading as playing, so a track isn't
            // skipped before it starts.
            if (musikk.Length == 0 || oneShot || pause) return;
            
            if (!musikk[currentTrack].isPlaying())
            {
                playRandom();
            }
        }
        
        public void stop()
        {
            if (currentTrack >= 0)
            {
                musikk[currentTrack].stop();
            }
            gameObject.SetActive(false);
        }
        
        public void play()
        {
            gameObject.SetActive(true);
            playRandom();
        }
        
        public void pausePlay()
        {
            if (currentTrack >= 0)
            {
                musikk[currentTrack].pause();
            }
            pause = true;
        }
        
        public void unpausePlay()
        {
            if (!pause)
			{
				Debug.Log("Feil! Forsøker å avslutte pause men avspilling er ikke pauset.");
				return;
			}
			
            // If nothing has played yet, pause stays set.
            if (currentTrack >= 0)
            {
                musikk[currentTrack].unPause();
                pause = false;
            }
        }
        
        private void playRandom()
        {
            pause = false;
			
			// With one track, the retry loop below could never find a different index, so it is
			// handled here.
			if (musikk.Length == 1)
			{
				currentTrack = 0;
				musikk[0].play();
				return;
			}
			
			if (musikk.Length == 0) return;
			
            System.Random randomtall = new System.Random();
            int newTrack = randomtall.Next(0, musikk.Length);
			
            // A currentTrack of -1 accepts any first pick; after that, with three tracks and track
            // 1 playing, only 0 or 2 is accepted.
            while (newTrack == currentTrack)
            {
                newTrack = randomtall.Next(0, musikk.Length);
            }
			
            currentTrack = newTrack;
            musikk[currentTrack].play();
        }
    }
}
