using Norvelix.Core;
using UnityEngine;

namespace Norvelix.Pretend
{
    /// <summary>
    /// A part of a play scene: inited and started by the scene's controller, which hands it every
    /// event broadcast in the scene.
    /// </summary>
    public abstract class PtdComponent : MonoBehaviour
    {
        protected ISceneStarter m_sceneStarter;
        protected IGameController m_gameController;

        public virtual void InitComponent(ISceneStarter sceneStarter, IGameController gameController)
        {
            m_sceneStarter = sceneStarter;
            m_gameController = gameController;
        }

        public virtual void OnStartGame()
        {
        }

        /// <summary>
        /// True when the event was handled.
        /// </summary>
        public virtual bool OnReceiveEvent(BaseSenderEv ev, EventScope scope)
        {
            return false;
        }

        protected void BroadcastEvent(BaseSenderEv ev)
        {
            m_gameController.BroadcastEvent(ev);
        }
    }

    /// <summary>
    /// A component that acts only while it is active.
    /// </summary>
    public abstract class PtdComponentActive : PtdComponent
    {
        public bool m_isActive = true;

        public bool IsActive
        {
            get { return m_isActive; }
        }
    }
}
