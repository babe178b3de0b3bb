/*
 * Puts AdMob rewarded and interstitial ads behind the game's ad interfaces, taking the ad unit id
 * and show order from the data passed in. The rewarded ad starts a single load when made and keeps
 * no reference to the ad it created. The interstitial keeps its current ad object, which Load
 * replaces, so readiness is always asked of the newest one.
 */
using GoogleMobileAds.Api;

namespace Norvelix.Monetization
{
    public class AdMobReward : IAdReward
    {
        public AdMobReward(RewardAdmobData data)
        {
            ShowOrder = data.m_showOrder;
            new RewardedAd(data.UnitId).LoadAd(new AdRequest.Builder().Build());
        }

        public int ShowOrder { get; }
    }

    /// <summary>
    /// An AdMob interstitial is shown once, so a new one is loaded after each show.
    /// </summary>
    public class AdMobInterstitial : IAdInterstitial
    {
        private readonly InterstitialAdmobData m_data;
        private InterstitialAd m_ad;

        public AdMobInterstitial(InterstitialAdmobData data)
        {
            m_data = data;
            Load();
        }

        public int ShowOrder => m_data.m_showOrder;

        public bool IsReady => m_ad.IsLoaded();

        public void Show()
        {
            m_ad.Show();
            Load();
        }

        private void Load()
        {
            m_ad = new InterstitialAd(m_data.UnitId);
            m_ad.LoadAd(new AdRequest.Builder().Build());
        }
    }
}
