using System.Collections.Generic;

namespace Norvelix.Generic
{
    /// <summary>
    /// Hands each message of type T to every observer added, in the order they were added.
    /// </summary>
    public class Messenger<T>
    {
        private readonly List<IObserver<T>> m_observers = new List<IObserver<T>>();

        public void AddObserver(IObserver<T> observer)
        {
            if (!m_observers.Contains(observer))
            {
                m_observers.Add(observer);
            }
        }

        public void SendMessage(T message)
        {
            for (int i = 0; i < m_observers.Count; i++)
            {
                m_observers[i].ReceiveMessage(message);
            }
        }
    }
}
