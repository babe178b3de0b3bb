using Norvelix.Core;
using UnityEngine.Purchasing;

namespace Norvelix.Monetization.Store
{
    /// <summary>
    /// The store's view: shown the products once the store is ready, and told of each purchase.
    /// </summary>
    public interface IStoreView
    {
        void InitStoreView(CavEngine engine, StoreManager manager);
        void OnPurchased(string prodId);
        void RenderStoreView(Product[] prods);
        void ShowStoreView(bool flag);
    }
}
