/*
 * Draws a random integer between m_minNumber and m_maxNumber and broadcasts it appended to an
 * event id. It fires once at game start when m_randomOnStart is set. It fires again whenever an
 * event matches one of m_randomNumberEvs, and only the first match answers.
 */
using Norvelix.Pretend;
using UnityEngine;
using Norvelix;

namespace Dravatia.Gumball
{
	public class RandomNumber : PtdComponentActive {

		public RandomNumberEvent[] m_randomNumberEvs;
		public bool m_randomOnStart;
		public int m_minNumber;
		public int m_maxNumber;

		#region implemented abstract members of PtdComponent

		public override void InitComponent(Norvelix.Core.ISceneStarter sceneStarter, IGameController gameController)
		{
			base.InitComponent(sceneStarter, gameController);
		}

		public override void OnStartGame()
		{
			base.OnStartGame();
			if(m_randomOnStart && IsActive)
			{
				int number = GetRandom();
				// The sender id is this object's name, so a draw of 3 gives "ev_startrandom3".
				BaseSenderEv ev = new BaseSenderEv(gameObject.name, "ev_startrandom"+number.ToString());
				BroadcastEvent(ev);
			}
		}

		public override bool OnReceiveEvent(BaseSenderEv ev, EventScope scope)
		{
			base.OnReceiveEvent(ev, scope);

			if ( IsActive )
			{
				for(int i=0; i<m_randomNumberEvs.Length; i++)
				{
					if(m_randomNumberEvs[i].Matches(ev, scope))
					{
						int number = GetRandom();
						GenerateRandomEvent(m_randomNumberEvs[i], number);
						return true;
					}
				}
			}

			return false;
		}
		#endregion

		int GetRandom()
		{
			// The upper bound passed is m_maxNumber + 1, so min 1 and max 6 calls Next(1, 7).
			return MathExtensions.GetRandom().Next(m_minNumber, m_maxNumber + 1);
		}

		void GenerateRandomEvent(RandomNumberEvent ev, int number)
		{
			// The outgoing id is the configured id plus the number, so "ev_roll" and 4 give
			// "ev_roll4"; the sender id is taken from the configured event as well.
			BaseSenderEv outEv = new BaseSenderEv(ev.m_onRandomNumberEv.m_eventId + number.ToString());
			outEv.m_senderId = ev.m_onRandomNumberEv.m_senderId;
			BroadcastEvent(outEv);
		}

		#region Nested classes
		[System.Serializable]
		public class RandomNumberEvent : BaseReceiverEv {
			public RandomNumberSenderEv m_onRandomNumberEv;
		}

		[System.Serializable]
		public class RandomNumberSenderEv : BaseSenderEv {
			public RandomNumberSenderEv(BaseSenderEv other) : base(other) {
				
			}
		}
		#endregion
	}
}
