/*
 * Drives purchases through Unity IAP's callback interface. InitStore registers the products and
 * starts initialisation, and the store later calls OnInitialized, which keeps the controller and
 * extensions, marks the store ready and renders the view. A purchase asked for before that is
 * logged and dropped. Each processed purchase goes first to the messenger's observers, then to the
 * view.
 */
using System.Collections.Generic;
using Norvelix.Core;
using Norvelix.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Norvelix.Monetization.Store
{
    /// <summary>
    /// Sets up Unity IAP with the game's products, buys and restores them, and tells the view and
    /// the messenger's observers of each purchase.
    /// </summary>
    public class StoreManager : CavSystem, IStoreListener
    {
        private IStoreController m_controller;
        private IExtensionProvider m_extensions;

        /// <summary>
        /// Looked up anew on each use, on this object or under it, whether active or not.
        /// </summary>
        public IStoreView View => GetComponentInChildren<IStoreView>(true);

        public Messenger<PostPurchaseSuccessEv> Messenger { get; } = new Messenger<PostPurchaseSuccessEv>();

        public bool HasInitialized { get; private set; }

        public override void StartSystem(CavEngine engine)
        {
            base.StartSystem(engine);
            // The view is inited here, before the store may be ready; it gets the products only
            // later, through RenderStoreView.
            View.InitStoreView(engine, this);
        }

        /// <summary>
        /// Unity IAP is the only store type; it calls OnInitialized once the store is ready.
        /// </summary>
        public void InitStore(List<StoreProductData> products, StoreType type)
        {
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            for (int i = 0; i < products.Count; i++)
            {
                builder.AddProduct(products[i].m_id, products[i].m_type);
            }
            UnityPurchasing.Initialize(this, builder);
        }

        public void PurchaseProduct(string id)
        {
            if (!HasInitialized)
            {
                Debug.Log("store not initialised, cannot buy " + id);
                return;
            }
            m_controller.InitiatePurchase(id);
        }

        public void RestorePurchase()
        {
            // Needs OnInitialized to have run, as m_extensions is set only there.
            m_extensions.GetExtension<IAppleExtensions>().RestoreTransactions(result => Debug.Log("restore purchases finished: " + result));
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            m_controller = controller;
            m_extensions = extensions;
            HasInitialized = true;
            View.RenderStoreView(controller.products.all);
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("store init failed: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            string id = e.purchasedProduct.definition.id;
            Messenger.SendMessage(new PostPurchaseSuccessEv { PurchaseId = id });
            View.OnPurchased(id);
            // Complete tells Unity IAP the purchase is finished, so it is not delivered again.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            Debug.Log("purchase failed: " + product.definition.id + " " + reason);
        }
    }
}
