using Norvelix.Core;
using UnityEngine;

namespace Norvelix.Pretend
{
    /// <summary>
    /// A play scene's controller: inits and starts the components under it and hands every event
    /// broadcast in the scene to each of them.
    /// </summary>
    public class PtdGameController : MonoBehaviour, ISceneController, IGameController
    {
        private PtdComponent[] m_components;

        public void InitSceneController(ISceneStarter sceneStarter)
        {
            m_components = GetComponentsInChildren<PtdComponent>(true);
            for (int i = 0; i < m_components.Length; i++)
            {
                m_components[i].InitComponent(sceneStarter, this);
            }
        }

        public void StartSceneController(ISceneStarter sceneStarter)
        {
            for (int i = 0; i < m_components.Length; i++)
            {
                m_components[i].OnStartGame();
            }
        }

        public void UpdateSceneController(float dt)
        {
        }

        public void BroadcastEvent(BaseSenderEv ev)
        {
            for (int i = 0; i < m_components.Length; i++)
            {
                m_components[i].OnReceiveEvent(ev, EventScope.Scene);
            }
        }
    }
}
