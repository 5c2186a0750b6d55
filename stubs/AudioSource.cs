// Stand-in for the engine's AudioSource: tracks what it plays against Time.time; it makes no sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_audioClip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private bool m_Loop;

        // Runtime state, not copied by Instantiate: playing from the start of the clip since _since.
        [NonSerialized] private bool _playing;
        [NonSerialized] private float _since;

        public AudioClip clip
        {
            get => m_audioClip;
            set => m_audioClip = value;
        }

        public float volume
        {
            get => m_Volume;
            set => m_Volume = Mathf.Clamp01(value);
        }

        public bool loop
        {
            get => m_Loop;
            set => m_Loop = value;
        }

        public bool isPlaying => _playing && m_audioClip != null && (m_Loop || Position < m_audioClip.length);

        private float Position => Time.time - _since;

        // host-facing: every source now playing on a live object.
        public static IEnumerable<AudioSource> Playing
        {
            get
            {
                foreach (AudioSource source in Engine.Live<AudioSource>())
                {
                    if (source.isPlaying)
                    {
                        yield return source;
                    }
                }
            }
        }

        public void Play()
        {
            // As in the engine, a disabled source does not play.
            if (!isActiveAndEnabled)
            {
                return;
            }
            _playing = true;
            _since = Time.time;
        }

        public void Stop()
        {
            _playing = false;
        }

        private void OnDisable()
        {
            _playing = false;
        }
    }
}
