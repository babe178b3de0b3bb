/*
 * Localization manager whose panel is hidden after InitSystem and again after a language is
 * picked. SetLanguage also stores the choice in the persister, which StartSystem fetches, so it
 * needs StartSystem to have run first.
 */
using Norvelix.Locale;
using UnityEngine;
using Norvelix.Core;
using Norvelix.Serialization;
using Norvelix.Pretend;
using UnityEngine.SceneManagement;

namespace Dravatia.Pretend {
	public class NordetorPtdLocale : LocalizationManager {
		PtdPersister m_persister;

		public void SetLanguage(string id) {
			Lang = id;
			m_persister.Language = id;
			Show(false);
		}

		public override void Show(bool flag) {
			gameObject.SetActive(flag);
		}

		public override void InitSystem() {
			base.InitSystem();
			Show(false);
		}

		public override void StartSystem(CavEngine engine) {
			base.StartSystem(engine);
			m_persister = engine.GetSystem<GamePersisters>().GetPersister<PtdPersister>();
		}
	}
}
