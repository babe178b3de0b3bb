/*
 * Menu buttons call the public methods here, and all of them except ToGame go through
 * NordetorPtdSystem.
 */
using Norvelix.Core;
using Norvelix.Pretend;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Dravatia.Pretend {
	/// <summary>
	/// Main menu scene controller. It relies on NordetorPtdSystem, fetched when the controller
	/// starts.
	/// </summary>
	public class NordetorPtdMenu : MonoBehaviour, ISceneController {
		public GameObject m_soundOffBtn;
		public GameObject[] m_storeBtns;
		public string m_defaultPlayScene;

		NordetorPtdSystem m_ptdSystem;

		#region ISceneController implementation
		public void InitSceneController(ISceneStarter sceneStarter) {
		}

		public void StartSceneController(ISceneStarter sceneStarter) {
			m_ptdSystem = sceneStarter.Engine.GetSystem<NordetorPtdSystem>();
			RenderSoundBtn();

			// In the paid version every entry in m_storeBtns is hidden; otherwise the buttons keep
			// their state from the scene.
			if (m_ptdSystem.IsPaidVersion)
			{		
				for (int i=0; i<m_storeBtns.Length; i++)
				{
					m_storeBtns[i].SetActive(false);
				}
					
			}
		}

		public void UpdateSceneController(float dt) {
		}
		#endregion

		/// <summary>
		/// Loads the scene named in m_defaultPlayScene by name.
		/// </summary>
		public void ToGame() {
			SceneManager.LoadScene(m_defaultPlayScene);
		}

		public void OnMoreGames1() {
			Application.OpenURL(m_ptdSystem.MoreGameLink);
		}

		public void ToggleSound() {
			// Flips the sound state through the system, which also writes the volume to the
			// persister, then refreshes the off icon.
			m_ptdSystem.IsSoundOn = !m_ptdSystem.IsSoundOn;
			RenderSoundBtn();
		}

		public void RestorePurchase() {
			m_ptdSystem.RestorePurchase();
		}

		public void RemoveAds() {
			m_ptdSystem.RemoveAds();
		}

		void RenderSoundBtn() {
			// The sound-off button is visible only while the volume is zero.
			m_soundOffBtn.SetActive(m_ptdSystem.IsSoundOn == false);
		}
	}
}
