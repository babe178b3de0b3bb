using UnityEngine;
using UnityEngine.SceneManagement;

namespace Norvelix.Core
{
    /// <summary>
    /// Sits in every scene beside the scene's controller: tells the engine the scene changed, then
    /// inits, starts and updates the controller.
    /// </summary>
    public class SceneStarter : MonoBehaviour, ISceneStarter
    {
        private ISceneController m_controller;

        public CavEngine Engine { get; private set; }

        private void Start()
        {
            Engine = CavEngine.Instance;
            Engine.OnChangeScene(SceneManager.GetActiveScene().buildIndex);

            m_controller = GetComponent<ISceneController>();
            m_controller.InitSceneController(this);
            m_controller.StartSceneController(this);
        }

        private void Update()
        {
            m_controller.UpdateSceneController(Time.deltaTime);
        }
    }
}
