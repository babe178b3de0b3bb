using AudienceNetwork;
using UnityEngine;

namespace Norvelix.Monetization
{
    /// <summary>
    /// A Facebook rewarded video, registered on the reward manager's object.
    /// </summary>
    public class FBAdsReward : IAdReward
    {
        public FBAdsReward(RewardFBData data, AdRewardManager manager)
        {
            ShowOrder = data.m_showOrder;
            var ad = new RewardedVideoAd(data.PlacementId);
            ad.Register(manager.gameObject);
            ad.LoadAd();
        }

        public int ShowOrder { get; }
    }

    /// <summary>
    /// A Facebook interstitial, registered on the interstitial manager's object; a Facebook ad is
    /// shown once, so a new one is loaded after each show.
    /// </summary>
    public class FBAdsInterstitial : IAdInterstitial
    {
        private readonly InterstitialFBData m_data;
        private readonly GameObject m_owner;
        private InterstitialAd m_ad;

        public FBAdsInterstitial(InterstitialFBData data, AdInterstitialManager manager)
        {
            m_data = data;
            m_owner = manager.gameObject;
            Load();
        }

        public int ShowOrder => m_data.m_showOrder;

        public bool IsReady { get; private set; }

        public void Show()
        {
            IsReady = false;
            m_ad.Show();
            Load();
        }

        private void Load()
        {
            m_ad = new InterstitialAd(m_data.PlacementId);
            m_ad.Register(m_owner);
            m_ad.InterstitialAdDidLoad = () => IsReady = true;
            m_ad.LoadAd();
        }
    }
}
