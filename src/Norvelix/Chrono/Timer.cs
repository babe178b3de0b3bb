namespace Norvelix.Chrono
{
    /// <summary>
    /// Counts a number of seconds down.
    /// </summary>
    public class Timer
    {
        private float m_remaining;

        public Timer(float seconds)
        {
            m_remaining = seconds;
        }

        /// <summary>
        /// True while time remains, false once it has run out.
        /// </summary>
        public bool UpdateTimer(float dt)
        {
            m_remaining -= dt;
            return m_remaining > 0;
        }
    }
}
