/*
 * Plays a chain of moves on a RectTransform's anchored position; MoveData holds one step's target,
 * duration, kind and easing. Start takes the current position as the first step's origin.
 * UpdateTween finishes as many steps as the elapsed time covers, each step starting where the last
 * one ended, then eases within the current step.
 */
using UnityEngine;

namespace Norvelix.Tween
{
    public struct MoveData
    {
        public Vector2 m_pos;
        public float m_duration;
        public TweenType m_type;
        public Easing m_easing;

        public MoveData(Vector2 pos, float duration, TweenType type, Easing easing)
        {
            m_pos = pos;
            m_duration = duration;
            m_type = type;
            m_easing = easing;
        }
    }

    /// <summary>
    /// Moves a RectTransform's anchored position through the moves one after another.
    /// </summary>
    public class CTweenMove : ITween
    {
        private readonly RectTransform m_target;
        private readonly MoveData[] m_moves;
        private int m_step;
        private float m_time;
        private Vector2 m_from;

        public bool IsPlaying { get; private set; }

        public CTweenMove(GameObject go, MoveData[] moves, TargetType targetType)
        {
            m_target = go.GetComponent<RectTransform>();
            m_moves = moves;
        }

        public void Start()
        {
            m_step = 0;
            m_time = 0;
            m_from = m_target.anchoredPosition;
            // An empty move list never plays.
            IsPlaying = m_moves.Length > 0;
        }

        public void UpdateTween(float dt)
        {
            if (!IsPlaying)
            {
                return;
            }

            m_time += dt;
            while (IsPlaying && m_time >= m_moves[m_step].m_duration)
            {
                // Leftover time carries into the next step: with steps of 1 and 2 seconds, a dt of
                // 1.5 ends the first and puts the second 0.5 in.
                m_time -= m_moves[m_step].m_duration;
                m_target.anchoredPosition = Target();
                // For By moves, this makes each offset count from the end of the previous step.
                m_from = m_target.anchoredPosition;
                m_step++;
                IsPlaying = m_step < m_moves.Length;
            }

            if (IsPlaying)
            {
                var t = m_moves[m_step].m_easing.Evaluate(m_time / m_moves[m_step].m_duration);
                m_target.anchoredPosition = Vector2.Lerp(m_from, Target(), t);
            }
        }

        public void FastForward()
        {
            // Each step's duration subtracted from infinity leaves infinity, so one call finishes
            // every remaining move.
            UpdateTween(float.PositiveInfinity);
        }

        private Vector2 Target()
        {
            var move = m_moves[m_step];
            return move.m_type == TweenType.To ? move.m_pos : m_from + move.m_pos;
        }
    }
}
