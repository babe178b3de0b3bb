namespace Norvelix.Monetization
{
    /// <summary>
    /// An interstitial of one ad network, loaded when made and again after each show.
    /// </summary>
    public interface IAdInterstitial
    {
        int ShowOrder { get; }
        bool IsReady { get; }
        void Show();
    }
}
