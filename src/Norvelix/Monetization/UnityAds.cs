/*
 * Puts Unity Ads behind the game's ad interfaces. The rewarded ad loads a fixed placement and
 * keeps nothing else. The interstitial initialises Unity Ads with its game id, loads its own
 * placement, loads it again right after each show, and asks the SDK whether that placement is
 * ready.
 */
using UnityEngine.Advertisements;

namespace Norvelix.Monetization
{
    /// <summary>
    /// A Unity Ads rewarded video on the default rewarded placement; the caller initialises Unity Ads.
    /// </summary>
    public class UnityAdReward : IAdReward
    {
        private const string m_placementId = "rewardedVideo";

        public UnityAdReward(int showOrder)
        {
            ShowOrder = showOrder;
            Advertisement.Load(m_placementId);
        }

        public int ShowOrder { get; }
    }

    public class UnityAdInterstitial : IAdInterstitial
    {
        private readonly UnityAdData m_data;

        public UnityAdInterstitial(UnityAdData data)
        {
            m_data = data;
            Advertisement.Initialize(data.GameId);
            Advertisement.Load(data.PlacementId);
        }

        public int ShowOrder => m_data.m_showOrder;

        public bool IsReady => Advertisement.IsReady(m_data.PlacementId);

        public void Show()
        {
            Advertisement.Show(m_data.PlacementId);
            Advertisement.Load(m_data.PlacementId);
        }
    }
}
