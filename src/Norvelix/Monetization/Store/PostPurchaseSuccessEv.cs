/*
 * Carries a bought product's store id to the purchase observers.
 */
namespace Norvelix.Monetization.Store
{
    public class PostPurchaseSuccessEv
    {
        public string PurchaseId;
    }
}
