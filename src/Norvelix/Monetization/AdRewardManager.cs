using System.Collections.Generic;
using UnityEngine;

namespace Norvelix.Monetization
{
    /// <summary>
    /// Keeps the rewarded ads in show order.
    /// </summary>
    public class AdRewardManager : MonoBehaviour
    {
        private readonly List<IAdReward> m_rewards = new List<IAdReward>();

        public void Add(IAdReward reward)
        {
            m_rewards.Insert(m_rewards.FindLastIndex(x => x.ShowOrder <= reward.ShowOrder) + 1, reward);
        }
    }
}
