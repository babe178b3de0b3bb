/*
 * Links a store product to its popup background and the scene names it locks.
 */
using System.Collections.Generic;
using Norvelix.Monetization;
using UnityEngine;

namespace Dravatia.Pretend {
	[System.Serializable]
	public class LockedStoreData {
		public StoreProductData ProductData;
		public Sprite BgPopUp;
		public List<string> LockedScenes;
	}
}
