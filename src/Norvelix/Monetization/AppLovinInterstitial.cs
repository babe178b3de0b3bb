namespace Norvelix.Monetization
{
    /// <summary>
    /// The AppLovin interstitial; the SDK key comes from the app's manifest.
    /// </summary>
    public class AppLovinInterstitial : IAdInterstitial
    {
        public AppLovinInterstitial(InterstitialAppLovinData data)
        {
            ShowOrder = data.m_showOrder;
            AppLovin.InitializeSdk();
            AppLovin.PreloadInterstitial();
        }

        public int ShowOrder { get; }

        public bool IsReady => AppLovin.HasPreloadedInterstitial();

        public void Show()
        {
            AppLovin.ShowInterstitial();
            AppLovin.PreloadInterstitial();
        }
    }
}
