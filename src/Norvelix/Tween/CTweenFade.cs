/*
 * Start captures the current alpha and sets the clock back by the delay. Each UpdateTween adds
 * time, leaves the alpha alone during the delay, eases from the captured value toward the target,
 * and snaps to the target once the duration is reached.
 */
using UnityEngine;

namespace Norvelix.Tween
{
    /// <summary>
    /// Fades a CanvasGroup's alpha to a value after a delay.
    /// </summary>
    public class CTweenFade : ITween
    {
        private readonly CanvasGroup m_target;
        private readonly float m_to;
        private readonly float m_duration;
        private readonly float m_delay;
        private readonly Easing m_easing;
        private float m_time;
        private float m_from;

        public bool IsPlaying { get; private set; }

        public CTweenFade(GameObject go, float to, float duration, float delay, Easing easing, TargetType targetType)
        {
            m_target = go.GetComponent<CanvasGroup>();
            m_to = to;
            m_duration = duration;
            m_delay = delay;
            m_easing = easing;
        }

        public void Start()
        {
            // Example: a delay of 0.5 starts the clock at -0.5, so the alpha stays unchanged until
            // 0.5 seconds have passed.
            m_time = -m_delay;
            m_from = m_target.alpha;
            IsPlaying = true;
        }

        public void UpdateTween(float dt)
        {
            if (!IsPlaying)
            {
                return;
            }

            m_time += dt;
            // Checked first, so a zero duration snaps with no division by zero, and FastForward's
            // infinite step lands here.
            if (m_time >= m_duration)
            {
                m_target.alpha = m_to;
                IsPlaying = false;
            }
            else if (m_time >= 0)
            {
                m_target.alpha = m_from + (m_to - m_from) * m_easing.Evaluate(m_time / m_duration);
            }
        }

        public void FastForward()
        {
            UpdateTween(float.PositiveInfinity);
        }
    }
}
