using System;
using Norvelix.Serialization;

namespace RateGameSystem
{
    /// <summary>
    /// How many scene changes were counted toward the prompt, and whether the player answered it,
    /// kept in rategame.txt.
    /// </summary>
    public class RatePersister : FilePersister<RatePersisterData>
    {
        protected override string FileName
        {
            get { return "rategame.txt"; }
        }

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
    }

    [Serializable]
    public class RatePersisterData
    {
        public int rateGameCount;
        public bool stopRateGame;
    }
}
