// Stand-in for Unity's audio: a source plays its clip silently on the real-time clock, so isPlaying ends when a clip would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// <summary>Settable in the stand-in; a blank clip lasts 0.1 s.</summary>
        public float length { get; set; } = 0.1f;
    }

    public sealed class AudioSource : Behaviour
    {
        static readonly List<AudioSource> live = new List<AudioSource>();
        float vol = 1;
        [NonSerialized] bool playing, paused;

        static AudioSource()
        {
            Host.OnUpdate += Tick;
            Host.OnReset += live.Clear;
        }

        public AudioClip clip { get; set; }

        public float volume
        {
            get { return vol; }
            set { vol = Mathf.Clamp01(value); }
        }

        public bool loop { get; set; }

        public float time { get; set; }

        public bool isPlaying { get { return playing && !paused; } }

        public void Play()
        {
            time = 0;
            paused = false;
            // A source that has no clip or is disabled just stays stopped here; for a disabled
            // source Unity also logs a warning.
            playing = clip != null && isActiveAndEnabled;
            if (playing && !live.Contains(this)) live.Add(this);
        }

        public void Stop()
        {
            playing = paused = false;
            time = 0;
        }

        public void Pause() { paused = playing; }

        static void Tick()
        {
            live.RemoveAll(s => !s.Alive || !s.playing);
            foreach (AudioSource s in live.ToArray())
            {
                if (!s.isActiveAndEnabled || s.clip == null) { s.Stop(); continue; }
                if (s.paused) continue;
                s.time += Time.unscaledDeltaTime;
                if (s.time < s.clip.length) continue;
                if (s.loop) s.time %= s.clip.length;
                else s.Stop();
            }
        }
    }
}
