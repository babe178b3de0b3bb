using System.Collections.Generic;
using UnityEngine;

namespace Norvelix.Core
{
    /// <summary>
    /// The object kept across scenes. It gathers the systems under it, inits them all, then starts
    /// them all, updates them every frame and passes each scene change on.
    /// </summary>
    public class CavEngine : MonoBehaviour
    {
        public static CavEngine Instance { get; private set; }

        private readonly List<ISystem> m_systems = new List<ISystem>();

        public T GetSystem<T>() where T : class
        {
            return m_systems.Find(x => x is T) as T;
        }

        public void OnChangeScene(int index)
        {
            for (int i = 0; i < m_systems.Count; i++)
            {
                m_systems[i].OnChangeScene(index);
            }
        }

        private void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            m_systems.AddRange(GetComponentsInChildren<ISystem>(true));

            for (int i = 0; i < m_systems.Count; i++)
            {
                m_systems[i].InitSystem();
            }

            for (int i = 0; i < m_systems.Count; i++)
            {
                m_systems[i].StartSystem(this);
            }
        }

        private void Update()
        {
            for (int i = 0; i < m_systems.Count; i++)
            {
                m_systems[i].UpdateSystem(Time.deltaTime);
            }
        }
    }
}
