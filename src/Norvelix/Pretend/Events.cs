using System;

namespace Norvelix.Pretend
{
    /// <summary>
    /// Scene events go to the components of the scene they were broadcast in.
    /// </summary>
    public enum EventScope
    {
        Scene,
        Global
    }

    public interface IGameController
    {
        void BroadcastEvent(BaseSenderEv ev);
    }

    [Serializable]
    public class BaseSenderEv
    {
        public string m_senderId;
        public string m_eventId;

        public BaseSenderEv(BaseSenderEv other) : this(other.m_senderId, other.m_eventId)
        {
        }

        public BaseSenderEv(string senderId, string eventId)
        {
            m_senderId = senderId;
            m_eventId = eventId;
        }

        public BaseSenderEv(string eventId) : this(string.Empty, eventId)
        {
        }
    }

    /// <summary>
    /// The event a component waits for. An empty sender id takes the event from any sender.
    /// </summary>
    [Serializable]
    public class BaseReceiverEv
    {
        public string m_senderId;
        public string m_eventId;
        public EventScope m_scope;

        public bool Matches(BaseSenderEv ev, EventScope scope)
        {
            return scope == m_scope && ev.m_eventId == m_eventId && (string.IsNullOrEmpty(m_senderId) || ev.m_senderId == m_senderId);
        }
    }
}
