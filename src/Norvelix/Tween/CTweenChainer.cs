/*
 * Collects tweens from CTweenData components and plays them in named groups. PlayExistingTween
 * queues names. PlayNext starts every tween of the next name whenever nothing is playing and runs
 * the callback once both the queue and the playing list are empty. Update advances the playing
 * tweens and drops finished ones, and FastForward runs through every remaining group in one call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix.Tween
{
    /// <summary>
    /// Plays the tweens authored on objects by name. Names play one after another, all tweens of a
    /// name together; a name with no tween completes at once.
    /// </summary>
    public class CTweenChainer
    {
        /// <summary>
        /// Keeps duplicate names: every tween under a name plays when that name comes up.
        /// </summary>
        private readonly List<KeyValuePair<string, ITween>> m_tweens = new List<KeyValuePair<string, ITween>>();
        private readonly List<ITween> m_playing = new List<ITween>();
        private readonly Queue<string> m_queue = new Queue<string>();
        private Action m_onComplete;

        public bool IsPlaying
        {
            get { return m_playing.Count > 0; }
        }

        public void Add(GameObject go, bool recursive)
        {
            AddTweens(go);
            if (recursive)
            {
                GameObjectExt.IterateChildren(go, child =>
                {
                    AddTweens(child);
                    return true;
                });
            }
        }

        public void PlayExistingTween(string[] names, Action onComplete = null)
        {
            // Tweens still playing are dropped where they stand, and any earlier callback is
            // replaced.
            m_playing.Clear();
            m_queue.Clear();
            foreach (var name in names)
            {
                m_queue.Enqueue(name);
            }
            m_onComplete = onComplete;
            PlayNext();
        }

        public void PlayExistingAll()
        {
            // Clears the queue and the playing list with no callback, then starts every tween at
            // once regardless of name.
            PlayExistingTween(new string[0]);
            foreach (var tween in m_tweens)
            {
                Play(tween.Value);
            }
        }

        public void FastForward()
        {
            // Each pass sets the current group to its end values and starts the next, until the
            // queue is drained.
            do
            {
                m_playing.ForEach(x => x.FastForward());
                m_playing.Clear();
                PlayNext();
            }
            while (m_playing.Count > 0);
        }

        public void Update(float dt)
        {
            if (m_playing.Count == 0)
            {
                return;
            }

            for (int i = 0; i < m_playing.Count; i++)
            {
                m_playing[i].UpdateTween(dt);
            }
            m_playing.RemoveAll(x => !x.IsPlaying);
            PlayNext();
        }

        private void PlayNext()
        {
            while (m_playing.Count == 0 && m_queue.Count > 0)
            {
                var name = m_queue.Dequeue();
                // A name with no tweens adds nothing, so the loop moves straight on to the next
                // name.
                m_tweens.FindAll(x => x.Key == name).ForEach(x => Play(x.Value));
            }

            if (m_playing.Count == 0 && m_onComplete != null)
            {
                // Cleared before the call, so a callback that starts a new chain keeps that
                // chain's callback.
                var onComplete = m_onComplete;
                m_onComplete = null;
                onComplete();
            }
        }

        private void Play(ITween tween)
        {
            tween.Start();
            m_playing.Add(tween);
        }

        private void AddTweens(GameObject go)
        {
            foreach (var data in go.GetComponents<CTweenData>())
            {
                m_tweens.Add(new KeyValuePair<string, ITween>(data.m_name, data.CreateTween()));
            }
        }
    }
}
