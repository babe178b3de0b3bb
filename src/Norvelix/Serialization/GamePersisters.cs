/*
 * Owns the persisters found among its components, active or not, and one JSON serializer that all
 * of them share. InitSystem must run first: it fills the persister array that StartSystem,
 * GetPersister and SaveAll read, and it has each persister load its data.
 */
using System;
using Norvelix.Core;

namespace Norvelix.Serialization
{
    /// <summary>
    /// Loads the persisters under it at init, and saves them all on request and whenever the
    /// application pauses or quits.
    /// </summary>
    public class GamePersisters : CavSystem
    {
        private readonly IDataSerializer m_serializer = new JsonDataSerializer();
        private IPersister[] m_persisters;

        public override void InitSystem()
        {
            m_persisters = GetComponentsInChildren<IPersister>(true);
            for (int i = 0; i < m_persisters.Length; i++)
            {
                m_persisters[i].Init(m_serializer);
            }
        }

        public override void StartSystem(CavEngine engine)
        {
            base.StartSystem(engine);
            for (int i = 0; i < m_persisters.Length; i++)
            {
                m_persisters[i].StartPersister(this);
            }
        }

        public T GetPersister<T>() where T : class
        {
            // Returns the first persister of type T in component order, or null when none matches.
            return Array.Find(m_persisters, x => x is T) as T;
        }

        public void SaveAll()
        {
            for (int i = 0; i < m_persisters.Length; i++)
            {
                m_persisters[i].Save(m_serializer);
            }
        }

        private void OnApplicationPause(bool paused)
        {
            // Only the move into pause saves; resuming saves nothing.
            if (paused)
            {
                SaveAll();
            }
        }

        private void OnApplicationQuit()
        {
            SaveAll();
        }
    }
}
