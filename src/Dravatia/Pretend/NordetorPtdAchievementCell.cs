/*
 * One row of the achievement list: InitCell stores the id, sets the text and clears the tick,
 * which Tick shows or hides.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Dravatia.Pretend {
	public class NordetorPtdAchievementCell : MonoBehaviour {
		public Text m_txtDesc;
		public Image m_imgTick;

		public string Id { get; private set; }

		public void InitCell(string id, string txt) {
			Id = id;
			m_txtDesc.text = txt;
			Tick(false);
		}

		public void Tick(bool flag) {
			m_imgTick.gameObject.SetActive(flag);
		}
	}
}
