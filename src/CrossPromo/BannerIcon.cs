/*
 * A banner icon that, once started, waits a random delay, plays one of two shake tweens, and
 * repeats this for as long as its owning view stays visible. InitCrossPromoIcon must run before
 * UpdateIcon. The owner must call UpdateIcon every frame, because the tween chain and the delay
 * timer only advance there. StartDelayAnimation arms the timer. When the timer expires, the icon
 * plays a shake, and the shake's completion callback arms the timer again.
 */
using System;
using Norvelix;
using Norvelix.Chrono;
using Norvelix.Tween;
using UnityEngine;
using UnityEngine.UI;

namespace CrossPromo
{
    public class BannerIcon : CrossPromoIcon
    {
        private RectTransform m_rect;
        private Timer m_timer;
        private CTweenChainer m_moveTween;
        private System.Random m_rand;

        public override void InitCrossPromoIcon(ICrossPromoView controller)
        {
            base.InitCrossPromoIcon(controller);
            m_rect = GetComponent<RectTransform>();
            m_moveTween = new CTweenChainer();
            m_moveTween.Add(gameObject, true);
            m_rand = MathExtensions.GetRandom();
        }

        public void UpdateIcon(float dt)
        {
            m_moveTween.Update(dt);
            // A null timer means no delay is pending, so only the tween advances.
            if (m_timer != null)
            {
                if (!m_timer.UpdateTimer(dt))
                {
                    StartAnimation();
                    // Cleared so the shake fires once per countdown; the next countdown only
                    // starts from the shake's completion callback.
                    m_timer = null;
                }
            }
        }

        public float GetX()
        {
            return m_rect.X();
        }

        public float GetY()
        {
            return m_rect.Y();
        }

        public float GetWidth()
        {
            return m_rect.Width();
        }

        public float GetHeight()
        {
            return m_rect.Height();
        }

        public void SetPosition(Vector2 pos)
        {
            m_rect.SetPos(pos);
        }

        public void StartDelayAnimation()
        {
            // Returning here keeps repeated calls from restarting a countdown that is already
            // running.
            if (m_timer != null)
            {
                return;
            }
            
            // Random.Next excludes its upper bound, so the delay is a whole number from 1 to 6.
            var randDelay = m_rand.Next(1, 7);
            m_timer = new Timer(randDelay);
        }

        private void StartAnimation()
        {
            // Next(1, 3) returns 1 or 2, so each shake tween has an even chance.
            var randAnim = m_rand.Next(1, 3) == 1 ? "tw_shake1" : "tw_shake2";
            m_moveTween.PlayExistingTween(new string[] { randAnim }, ()=>
            {
                // The loop stops once the view is hidden; the view's Show restarts it for every
                // icon.
                if (m_controller.IsVisible())
                {
                    StartDelayAnimation();
                }
            });
        }
    }
}
