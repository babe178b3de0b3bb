using UnityEngine;

namespace Norvelix.Core
{
    /// <summary>
    /// Base for a system that keeps the engine it was started with.
    /// </summary>
    public abstract class CavSystem : MonoBehaviour, ISystem
    {
        protected CavEngine m_engine;

        public virtual void InitSystem()
        {
        }

        public virtual void StartSystem(CavEngine engine)
        {
            m_engine = engine;
        }

        public virtual void UpdateSystem(float dt)
        {
        }

        public virtual void OnChangeScene(int index)
        {
        }
    }
}
