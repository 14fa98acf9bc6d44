// Stand-in for the Unity engine: audio clips that load in the background, and sources that play
// them for their length and say on the console what starts playing, how loud and where.
using System;
using System.Collections.Generic;
using UnityEngine.WiiU;

namespace UnityEngine
{
    public enum AudioDataLoadState
    {
        Loading,
        Loaded
    }

    public class AudioClip : Object
    {
        private static readonly List<AudioClip> loading = new List<AudioClip>();

        public string name { get; private set; }
        public float length { get; private set; }
        public AudioDataLoadState loadState { get; private set; } = AudioDataLoadState.Loading;

        /// <summary>A clip starts loading when made and is loaded at the end of the frame.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // channels and stream are ignored in this stub. Unity uses them to shape the clip's
            // sample data.
            AudioClip clip = new AudioClip { name = name, length = (float)lengthSamples / frequency };
            loading.Add(clip);
            return clip;
        }

        internal static void FinishLoading()
        {
            foreach (AudioClip clip in loading) clip.loadState = AudioDataLoadState.Loaded;
            loading.Clear();
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        internal AudioOutput[] outputs = { AudioOutput.Tv };
        private float time;
        private bool playing;
        private bool paused;

        public bool isPlaying => playing && !paused;

        public void Play()
        {
            time = 0f;
            playing = true;
            paused = false;
            // Unlike Unity, Play writes a line to the console. It also plays no samples.
            Console.WriteLine($"sound: {clip.name} at volume {volume:0.00} on {string.Join("+", outputs)}");
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        public void Pause()
        {
            paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }

        internal void Advance(float step)
        {
            if (!isPlaying) return;
            time += step;
            if (time >= clip.length) playing = false;
        }
    }
}

namespace UnityEngine.WiiU
{
    public enum AudioOutput
    {
        Tv,
        GamePad
    }

    public static class AudioSourceOutput
    {
        public static void Assign(AudioSource source, AudioOutput output)
        {
            if (Array.IndexOf(source.outputs, output) < 0) source.outputs = [.. source.outputs, output];
        }

        public static void Unassign(AudioSource source, AudioOutput output)
        {
            source.outputs = Array.FindAll(source.outputs, o => o != output);
        }
    }
}
