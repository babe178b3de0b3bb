using System;
using System.IO;
using Norvelix.Serialization;
using UnityEngine;

namespace RateGameSystem
{
    /// <summary>
    /// How many scene changes were counted toward the prompt, and whether the player answered it,
    /// kept in rategame.txt.
    /// </summary>
    public class RatePersister : MonoBehaviour, IPersister<RatePersisterData>
    {
        private const string filename = "rategame.txt";

        private RatePersisterData m_data;

        public int RateGameCount
        {
            get { return m_data.rateGameCount; }
            set { m_data.rateGameCount = value; }
        }

        public bool StopRateGame
        {
            get { return m_data.stopRateGame; }
            set { m_data.stopRateGame = value; }
        }

        public void Init(IDataSerializer serializer)
        {
            m_data = serializer.Load<RatePersisterData>(GetPath()) ?? new RatePersisterData();
        }

        public void Reset(IDataSerializer serializer)
        {
            m_data = new RatePersisterData();
        }

        public void Save(IDataSerializer serializer)
        {
            serializer.Save(m_data, GetPath());
        }

        public void StartPersister(GamePersisters persisters)
        {
        }

        private static string GetPath()
        {
            return Path.Combine(Application.persistentDataPath, filename);
        }
    }

    [Serializable]
    public class RatePersisterData
    {
        public int rateGameCount;
        public bool stopRateGame;
    }
}
