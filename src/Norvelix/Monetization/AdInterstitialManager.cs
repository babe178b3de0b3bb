using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Norvelix.Monetization
{
    /// <summary>
    /// Shows one interstitial every frequency-th interval: the first ready one in show order.
    /// </summary>
    public class AdInterstitialManager : MonoBehaviour
    {
        private readonly List<IAdInterstitial> m_interstitials = new List<IAdInterstitial>();
        private int m_frequency;
        private int m_intervals;

        public bool HasInitialized { get; private set; }

        public void Init(int frequency)
        {
            m_frequency = frequency;
            HasInitialized = true;
        }

        public void Add(IAdInterstitial interstitial)
        {
            m_interstitials.Add(interstitial);
        }

        public void AddInterval()
        {
            if (++m_intervals < m_frequency)
            {
                return;
            }
            m_intervals = 0;
            var ready = m_interstitials.OrderBy(x => x.ShowOrder).FirstOrDefault(x => x.IsReady);
            if (ready != null)
            {
                ready.Show();
            }
        }
    }
}
