/*
 * Store popup for lock products. RenderStoreView caches the product list, and Show looks up the
 * product for a LockedStoreData and fills the popup. Purchase buys the product last shown, and
 * OnPurchased hides the popup.
 */
using System.Collections.Generic;
using Norvelix.Core;
using Norvelix.Monetization;
using Norvelix.Monetization.Store;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Dravatia.Pretend
{
	public class NordetorPtdStoreView : MonoBehaviour, IStoreView {
		public Image m_bg;
		public Text m_title;
		public Text m_desc;
		public Text m_price;

		StoreManager m_manager;
		string m_productId;
		List<Product> m_products = new List<Product>();

		#region IStoreView implementation

		public void InitStoreView(CavEngine engine, StoreManager manager) {
			m_manager = manager;
			ShowStoreView(false);
		}

		public void OnPurchased(string prodId) {
			ShowStoreView(false);
		}

		public void RenderStoreView(Product[] prods) {
			m_products = new List<Product>(prods);
		}

		public void ShowStoreView(bool flag) {
			gameObject.SetActive(flag);
		}
		#endregion

		public void Show(LockedStoreData storeData)
		{
			m_productId = storeData.ProductData.m_id;
			var product = m_products.Find(x => x.definition != null && x.definition.id == m_productId);
			// If the id is not in the cached list, the texts keep their previous values, but the
			// background, product id and popup visibility are still set.
			if(product != null) {
				m_title.text = string.Empty;
				m_desc.text = product.metadata.localizedDescription.ToUpper();
				m_price.text = product.metadata.localizedPriceString.ToUpper();
			}
			m_bg.sprite = storeData.BgPopUp;
			ShowStoreView(true);
		}

		public void Purchase() {
			m_manager.PurchaseProduct(m_productId);
		}
	}
}
