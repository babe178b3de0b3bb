using Norvelix.Core;

namespace Norvelix.Monetization
{
    /// <summary>
    /// Holds the ad managers as components under its object.
    /// </summary>
    public class AdSystem : CavSystem
    {
        public T GetManager<T>()
        {
            return GetComponentInChildren<T>(true);
        }
    }
}
