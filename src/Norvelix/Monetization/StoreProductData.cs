using System;
using UnityEngine.Purchasing;

namespace Norvelix.Monetization
{
    /// <summary>
    /// A product as the store is set up with it.
    /// </summary>
    [Serializable]
    public class StoreProductData
    {
        public string m_id;
        public ProductType m_type;
    }
}
