/*
 * Keeps the achievement panel, its heart counter and gift rewards in step with the progress stored
 * in PtdPersister. StartSystem must run first: it fetches the persister and sound manager, builds
 * one cell per m_data entry, ticks stored achievements, sets up scrolling and creates the two
 * tweeners that UpdateSystem advances each frame. AddAchievement records new ids, counts hearts,
 * hands out a gift on every third heart and tells registered observers. OnChangeScene clears those
 * observers and hides the panel on scene 0 or any listed scene.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;
using System;
using Norvelix.Core;
using Norvelix.Pretend;
using Norvelix.Serialization;
using Norvelix.Audio;
using Norvelix.Locale;
using Norvelix.UI;
using Norvelix;
using Norvelix.Tween;

namespace Dravatia.Pretend {
	public class NordetorPtdAchievement : MonoBehaviour, IAchievementSystem {
		public List<AchievementData> m_data = new List<AchievementData>();
		public NordetorPtdAchievementCell m_templateCell;
		public GameObject[] m_hearts;
		public Text m_txtHeart;
		public GameObject m_groupReward;
		public GameObject m_notif;
		public Text m_txtNotif;
		public Image m_imgReward;
		public GameObject m_view;
		public SpriteData[] m_gifts;
		public List<int> m_hiddenOnSpesificScene = new List<int>();

		List<NordetorPtdAchievementCell> m_cells = new List<NordetorPtdAchievementCell>();
		HashSet<IAchievementGiftObserver> m_giftObservers = new HashSet<IAchievementGiftObserver>();

		PtdPersister m_persister;
		SfxManager m_sfxManager;
		LocalizationManager m_locale;
		CScrollable m_scrollable;
		RectTransform m_rectTransform;
		CTweenChainer m_rewardTweener;
		CTweenChainer m_notifTweener;

		#region IAchievementSystem implementation
		public void ToggleShow() {
			m_view.SetActive(!m_view.activeSelf);
			m_sfxManager.PlaySound(m_view.activeSelf ? "paper_open" : "paper_close", 1);
		}

		public void ShowReward(bool flag) {
			m_groupReward.SetActive(flag);
			if(flag) {
				m_rewardTweener.PlayExistingTween(new string[] { "onshowreward" });
			} else {
				m_rewardTweener.FastForward();
			}
		}

		/// <summary>
		/// The cell is ticked on every call, but hearts, gifts and the notice happen only the first
		/// time an id is stored. For example, the sixth new achievement makes AchievementHeart 6,
		/// and 6 % 3 is 0, so index is 1 and m_gifts[1] is granted if it exists and is not already
		/// in Gifts.
		/// </summary>
		public void AddAchievement(string id) {
			m_cells.Find(x => x.Id.IsEqual(id)).Tick(true);
			if(m_persister.Achievements.Contains(id) == false) {
				m_persister.Achievements.Add(id);
				m_persister.AchievementHeart++;
				RenderHeart();

				if((m_persister.AchievementHeart % 3) == 0) {
					int index = (m_persister.AchievementHeart / 3) - 1;
					if(m_gifts.Length > index) {
						if(m_persister.Gifts.Contains(m_gifts[index].m_id) == false) {
							m_persister.Gifts.Add(m_gifts[index].m_id);
							m_imgReward.sprite = m_gifts[index].m_sprite;
							m_imgReward.SetMaxSize(100);
							ShowReward(true);
							foreach(var observer in m_giftObservers) {
								observer.OnObtainedGift(m_gifts[index].m_id);
							}
						}
					}
				}
				// The notification tween starts only when it is not already running, so quick
				// repeats do not restart it.
				if(m_notifTweener.IsPlaying == false)
				    m_notifTweener.PlayExistingAll();
				m_txtNotif.text = "你完成了一项任务！";
				m_sfxManager.PlaySound("unlock_achievement");
			}
		}

		public bool HasObtainedGift(string id) {
			return m_persister.Gifts.Contains(id);
		}

		public void AddGiftObserver(IAchievementGiftObserver observer) {
			m_giftObservers.Add(observer);
		}
		#endregion

		#region ISystem implementation
		public void InitSystem() {}

		public void StartSystem(CavEngine gameEngine) {
			m_persister = gameEngine.GetSystem<GamePersisters>().GetPersister<PtdPersister>();
			m_sfxManager = gameEngine.GetSystem<AudioSystem>().GetManager<SfxManager>();
			m_locale = gameEngine.GetSystem<LocalizationManager>();
			m_rectTransform = GetComponent<RectTransform>();

			for(int i = 0; i < m_data.Count; ++i) {
				// The template itself serves as the first cell. Further cells are clones placed
				// under the same parent, with their local layout kept.
				NordetorPtdAchievementCell cell = ((i == 0) ? m_templateCell : null);
				if(cell == null) {
					GameObject go = Instantiate(m_templateCell.gameObject);
					go.transform.SetParent(m_templateCell.transform.parent, false);
					cell = go.GetComponent<NordetorPtdAchievementCell>();
				}
				m_cells.Add(cell);
			}

			// m_cells and m_data share indices. InitCell clears the tick, and ids already in the
			// persister are then ticked again.
			for(int i = 0; i < m_cells.Count; ++i) {
				m_cells[i].InitCell(m_data[i].Id, m_locale.GetLocalizedText(m_data[i].Id));
				if(m_persister.Achievements.Contains(m_data[i].Id)) m_cells[i].Tick(true);
			}

			var scrollableTransform = m_templateCell.transform.parent.GetComponent<RectTransform>();
			var cellHeight = 116f;
			var spacing = 5f;
			var cellOffset = (cellHeight * 0.5f);
			// The scroll length covers every cell past the first three, minus half a cell. With 10
			// cells that is 7 * 116 + 7 * 5 - 58 = 789.
			var count = m_cells.Count - 3;
			m_scrollable = new CScrollable(scrollableTransform, SwipeAxis.Vertical, new Vector2(0f, (cellHeight * count) + (spacing * count) - cellOffset), m_rectTransform.Scale());

			var gesturer = new CGestureHandler(scrollableTransform.gameObject);
			gesturer.SetDraggable();
			gesturer.OnStartSwipeListeners += (ev) => m_scrollable.OnBeginScroll();
			gesturer.OnSwipingListeners += (ev) => m_scrollable.OnScroll(ev.Delta);
			gesturer.OnEndSwipeListeners += (ev) => m_scrollable.OnEndScroll();

			RenderHeart();
			m_rewardTweener = new CTweenChainer();
			m_rewardTweener.Add(m_groupReward, true);
			m_notifTweener = new CTweenChainer();
			m_notifTweener.Add(m_notif, true);
			m_view.SetActive(false);
		}

		public void UpdateSystem(float dt) {
			m_scrollable.UpdateScroll(dt);
			m_rewardTweener.Update(dt);
			m_notifTweener.Update(dt);
		}

		/// <summary>
		/// Observers are dropped on every scene change, so each scene has to register again through
		/// AddGiftObserver.
		/// </summary>
		public void OnChangeScene(int index) {
			m_giftObservers.Clear();
			if(index == 0) {
				gameObject.SetActive(false);
				return;
			}
			for(int i = 0; i < m_hiddenOnSpesificScene.Count; ++i) {
				if(index == m_hiddenOnSpesificScene[i]) {
					gameObject.SetActive(false);
					return;
				}
			}
			gameObject.SetActive(true);
		}
		#endregion

		/// <summary>
		/// Only the hearts toward the next gift are shown. At 7 hearts one heart is active and,
		/// with three heart objects, the text reads 1/3; at each multiple of three the count
		/// returns to 0.
		/// </summary>
		void RenderHeart() {
			for(var i = 0; i < m_hearts.Length; ++i) {
				m_hearts[i].SetActive(i < (m_persister.AchievementHeart % 3));
			}
			m_txtHeart.text = string.Format("{0}/{1}", (m_persister.AchievementHeart % 3), m_hearts.Length);
		}
	}
}
