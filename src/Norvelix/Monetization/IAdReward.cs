namespace Norvelix.Monetization
{
    /// <summary>
    /// A rewarded ad of one ad network, loaded when made.
    /// </summary>
    public interface IAdReward
    {
        int ShowOrder { get; }
    }
}
