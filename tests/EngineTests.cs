/*
 * Checks that CavEngine drives a system placed as its child. It inits and starts the system,
 * updates it each frame and passes on every scene change. It can also return the system by type.
 * Each of the two built scenes holds a SceneStarter and a do-nothing controller.
 */
using System.Collections.Generic;
using Norvelix.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class EngineTests
    {
        /// <summary>
        /// Logs every engine callback in order, so the call sequence can be compared as a list.
        /// </summary>
        private class Probe : MonoBehaviour, ISystem
        {
            public readonly List<string> m_calls = new List<string>();

            public void InitSystem() => m_calls.Add("init");
            public void StartSystem(CavEngine engine) => m_calls.Add("start");
            public void UpdateSystem(float dt) => m_calls.Add("update");
            public void OnChangeScene(int index) => m_calls.Add("scene " + index);
        }

        private class Controller : MonoBehaviour, ISceneController
        {
            public void InitSceneController(ISceneStarter sceneStarter) { }
            public void StartSceneController(ISceneStarter sceneStarter) { }
            public void UpdateSceneController(float dt) { }
        }

        [Fact]
        public void SystemsStartUpdateAndHearEverySceneChange()
        {
            Player.Reset();
            var engine = new GameObject("Engine");
            engine.AddComponent<CavEngine>();
            var probe = new GameObject("Probe").AddComponent<Probe>();
            probe.transform.SetParent(engine.transform);
            for (int i = 0; i < 2; i++)
            {
                SceneManager.AddToBuild("Scene" + i, () =>
                {
                    var root = new GameObject("Root");
                    root.AddComponent<SceneStarter>();
                    root.AddComponent<Controller>();
                });
            }

            SceneManager.LoadScene(0);
            Play.Run(0.2f);
            Play.Load(1);

            // Run(0.2f) is two frames. Only the first eight calls are compared, because later
            // frames keep adding updates.
            Assert.Equal(new[] { "init", "start", "update", "scene 0", "update", "update", "scene 1", "update" }, probe.m_calls.GetRange(0, 8));
            Assert.Same(probe, engine.GetComponent<CavEngine>().GetSystem<Probe>());
        }
    }
}
