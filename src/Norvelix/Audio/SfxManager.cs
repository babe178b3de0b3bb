using System;
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix.Audio
{
    /// <summary>
    /// Plays the named clips on audio sources of its own, adding a source when all are busy.
    /// </summary>
    public class SfxManager : MonoBehaviour
    {
        public AudioClip[] m_clips;

        private readonly List<AudioSource> m_sources = new List<AudioSource>();
        private float m_volume = 1;

        public float Volume
        {
            get { return m_volume; }
            set
            {
                m_volume = value;
                m_sources.ForEach(x => x.volume = value);
            }
        }

        /// <summary>
        /// A loops of -1 repeats the clip until it is stopped; otherwise it plays once.
        /// </summary>
        public void PlaySound(string name, int loops = 1)
        {
            var clip = Array.Find(m_clips, x => x.name == name);
            if (clip == null)
            {
                Debug.LogWarning("sfx : no clip " + name);
                return;
            }

            var source = m_sources.Find(x => !x.isPlaying);
            if (source == null)
            {
                source = gameObject.AddComponent<AudioSource>();
                m_sources.Add(source);
            }
            source.clip = clip;
            source.loop = loops < 0;
            source.volume = m_volume;
            source.Play();
        }

        public void StopAudioByName(string name)
        {
            m_sources.FindAll(x => x.isPlaying && x.clip.name == name).ForEach(x => x.Stop());
        }

        public bool IsSoundPlaying(string name)
        {
            return m_sources.Exists(x => x.isPlaying && x.clip.name == name);
        }
    }
}
