using System;
using UnityEngine;

namespace Norvelix.UI
{
    public enum SwipeAxis
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// Moves a content along one axis by drags, kept between extent.x and extent.y. Drag deltas are
    /// divided by the scale; after a drag the content carries on at its last speed and slows down.
    /// </summary>
    public class CScrollable
    {
        private const float m_keptSpeedPerSecond = 0.05f;
        private const float m_minSpeed = 1f;

        private readonly RectTransform m_content;
        private readonly SwipeAxis m_axis;
        private readonly Vector2 m_extent;
        private readonly Vector2 m_scale;
        private bool m_isScrolling;
        private float m_frameDelta;
        private float m_speed;

        public CScrollable(RectTransform content, SwipeAxis axis, Vector2 extent, Vector2 scale)
        {
            m_content = content;
            m_axis = axis;
            m_extent = extent;
            m_scale = scale;
        }

        public void OnBeginScroll()
        {
            m_isScrolling = true;
            m_speed = 0;
        }

        public void OnScroll(Vector2 delta)
        {
            var move = m_axis == SwipeAxis.Vertical ? delta.y / m_scale.y : delta.x / m_scale.x;
            m_frameDelta += move;
            Move(move);
        }

        public void OnEndScroll()
        {
            m_isScrolling = false;
        }

        public void UpdateScroll(float dt)
        {
            if (m_isScrolling)
            {
                m_speed = dt > 0 ? m_frameDelta / dt : 0;
                m_frameDelta = 0;
            }
            else if (Math.Abs(m_speed) >= m_minSpeed)
            {
                Move(m_speed * dt);
                m_speed *= (float)Math.Pow(m_keptSpeedPerSecond, dt);
            }
        }

        private void Move(float move)
        {
            var pos = m_content.anchoredPosition;
            if (m_axis == SwipeAxis.Vertical)
            {
                pos.y = Math.Clamp(pos.y + move, m_extent.x, m_extent.y);
            }
            else
            {
                pos.x = Math.Clamp(pos.x + move, m_extent.x, m_extent.y);
            }
            m_content.anchoredPosition = pos;
        }
    }
}
