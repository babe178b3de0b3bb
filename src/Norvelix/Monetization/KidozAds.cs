/*
 * Puts Kidoz rewarded and interstitial ads behind the game's ad interfaces through the SDK's
 * static calls, with the show order passed in. The interstitial keeps no ad state: readiness is
 * asked of the SDK, and each show is followed by a new load.
 */
using KidozSDK;

namespace Norvelix.Monetization
{
    public class KidozReward : IAdReward
    {
        public KidozReward(int showOrder)
        {
            ShowOrder = showOrder;
            Kidoz.loadRewardedAd(false);
        }

        public int ShowOrder { get; }
    }

    /// <summary>
    /// The Kidoz interstitial, made only once the SDK reported its init.
    /// </summary>
    public class KidozInterstitial : IAdInterstitial
    {
        public KidozInterstitial(int showOrder)
        {
            ShowOrder = showOrder;
            Kidoz.loadInterstitialAd(false);
        }

        public int ShowOrder { get; }

        public bool IsReady => Kidoz.isInterstitialLoaded();

        public void Show()
        {
            Kidoz.showInterstitial();
            Kidoz.loadInterstitialAd(false);
        }
    }
}
