/*
 * Picks the store backend; Unity is its one value.
 */
namespace Norvelix.Monetization.Store
{
    public enum StoreType
    {
        Unity
    }
}
