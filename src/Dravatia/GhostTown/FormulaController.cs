/*
 * Checks whether the two objects placed under m_objectPlace form a known pair and broadcasts the
 * outcome. When an event matching m_formulaControllerEv arrives while the component is active, the
 * two child names are prefix-matched against each Formula in either order. A result event built
 * from m_onFormulaResultEv is then sent with a success or fail suffix.
 */
using Norvelix.Pretend;
using UnityEngine;

namespace Dravatia.GhostTown
{
	public class FormulaController : PtdComponentActive {

		public FormulaControllerEV m_formulaControllerEv;
		public Formula[] m_formula;
		public Transform m_objectPlace;

		string name1;
		string name2;

		#region implemented abstract members of PtdComponent

		public override void InitComponent(Norvelix.Core.ISceneStarter sceneStarter, IGameController gameController)
		{
			base.InitComponent(sceneStarter, gameController);
		}

		public override void OnStartGame()
		{
			base.OnStartGame();
		}

		public override bool OnReceiveEvent(BaseSenderEv ev, EventScope scope)
		{
			base.OnReceiveEvent(ev, scope);

			if ( IsActive )
			{
				if(m_formulaControllerEv.Matches(ev, scope))
				{
					// Exactly two children are required; with any other count the event is
					// consumed and no result is broadcast.
					if (m_objectPlace.childCount != 2)
						return true;
					
					name1 = m_objectPlace.GetChild(0).gameObject.name;
					name2 = m_objectPlace.GetChild(1).gameObject.name;

					// The first matching entry wins; for index 2 the event id becomes m_eventId +
					// "success2".
					for (int i=0; i<m_formula.Length; i++)
					{
						if ( (name1.StartsWith(m_formula[i].m_object1) && name2.StartsWith(m_formula[i].m_object2)) ||
						     (name2.StartsWith(m_formula[i].m_object1) && name1.StartsWith(m_formula[i].m_object2)) )
						{
							BroadcastEvent(new BaseSenderEv(m_formulaControllerEv.m_onFormulaResultEv.m_senderId, m_formulaControllerEv.m_onFormulaResultEv.m_eventId + "success" + i));
							return true;
						}
					}

					BroadcastEvent(new BaseSenderEv(m_formulaControllerEv.m_onFormulaResultEv.m_senderId, m_formulaControllerEv.m_onFormulaResultEv.m_eventId + "fail"));
					return true;
				}
			}

			// False tells the caller that this component did not consume the event.
			return false;
		}
		#endregion

		#region Nested classes
		[System.Serializable]
		public class FormulaControllerEV : BaseReceiverEv {
			public FormulaResultEV m_onFormulaResultEv;
		}

		[System.Serializable]
		public class FormulaResultEV : BaseSenderEv {
			public FormulaResultEV(BaseSenderEv other) : base(other) {
				
			}
		}

		[System.Serializable]
		public struct Formula
		{
			public string m_object1;
			public string m_object2;
		}
		#endregion
	}
}
