/*
 * Wraps one AudioSource, setting its volume from saved settings and sending its output to the TV
 * or the Wii U GamePad according to GameConfig.offTVmode. Unless dontPlayOnStart is set, Update
 * starts the clip once its data has loaded. Calling play on a clip that hasn't loaded clears both
 * flags so that Update starts it later. While the sound plays, Update checks the routing every
 * frame, so switching off-TV mode moves the sound.
 */
using UnityEngine;
using UnityEngine.WiiU;
using Breakout.Config;

namespace Breakout
{
    public class VolumeAdjust : MonoBehaviour
    {
        public AudioSource sound;
        public float volumeModifier = 1f;
        public bool isSoundEffect = true;
        
        /// <summary>
        ///     Satt til true når lyden spilles av på spillpakken (off-tv modus).
        /// </summary>
        private bool offTvMode;
        public bool dontPlayOnStart;
        private bool playOnStartDone;
        
        public void Update()
        {
            if (!dontPlayOnStart && !playOnStartDone && sound.clip.loadState == AudioDataLoadState.Loaded)
            {
                playOnStartDone = true;
                play();
            }
            
            if (!isPlaying()) return;
            
            setTvGamePad();
        }
        
        private void setTvGamePad()
        {
            // offTvMode records the routing last applied. It starts false, so with off-TV mode off
            // the first call leaves the default output alone.
            if (offTvMode && !GameConfig.offTVmode)
            {
                AudioSourceOutput.Assign(sound, AudioOutput.Tv);
                AudioSourceOutput.Unassign(sound, AudioOutput.GamePad);
                offTvMode = false;
            }
            else if (!offTvMode && GameConfig.offTVmode)
            {
                AudioSourceOutput.Assign(sound, AudioOutput.GamePad);
                AudioSourceOutput.Unassign(sound, AudioOutput.Tv);
                offTvMode = true;
            }
        }
        
        public void play()
        {
            if (sound.clip.loadState != AudioDataLoadState.Loaded)
            {
               // Clearing both flags hands playback to Update, which starts the clip once it is
               // loaded.
               playOnStartDone = false;
               dontPlayOnStart = false;
               return;
            }
            setTvGamePad();
            updateVolume();
            sound.Play();
        }
        
        public void stop()
        {
            sound.Stop();
        }
        
        public void pause()
        {
            sound.Pause();
        }
        
        public void unPause()
        {
            sound.UnPause();
        }
        
        public bool isPlaying()
        {
            // A clip that is still loading, or loaded but not yet started by Update, counts as
            // playing. This keeps RandomMusic from picking another track before this one starts.
            return sound.isPlaying || sound.clip.loadState == AudioDataLoadState.Loading || (!dontPlayOnStart && !playOnStartDone);
        }
        
        public void updateVolume()
        {
            float volume;
            
            if (isSoundEffect)
            {
                // Saved volumes are whole percentages, with defaults from GameConfig.
                volume = PlayerPrefs.GetInt("breakout_sound_volume", GameConfig.DEFAULT_SFX_VOLUME);
            }
            else
            {
                volume = PlayerPrefs.GetInt("breakout_music_volume", GameConfig.DEFAULT_MUSIC_VOLUME);
            }
            
            // A saved 80 with modifier 0.5 gives 0.4; modifier 2 gives 1.6, which the clamp lowers
            // to 1.
            volume *= volumeModifier;
            volume /= 100;
            
            if (volume > 1f) volume = 1f;
            else if (volume < 0f) volume = 0f;
            
            sound.volume = volume;
        }
    }
}
