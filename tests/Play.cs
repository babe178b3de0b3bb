using System;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the example's scenes on a data folder as a fresh player would, and runs frames.
    /// </summary>
    public static class Play
    {
        public static readonly string ListUrl = Scenes.WriteList(Path.Combine(Path.GetTempPath(), "pretend-tests-list"));

        public static string NewDataFolder()
        {
            return Path.Combine(Path.GetTempPath(), "pretend-tests", Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Builds the game; the change runs before its first frame, as the inspector's values would.
        /// </summary>
        public static Scenes Start(string dataFolder, string listUrl = null, Action<Scenes> change = null)
        {
            Player.Reset();
            StandInStore.Reset();
            Application.persistentDataPath = dataFolder;
            var game = Scenes.Build(listUrl ?? ListUrl);
            change?.Invoke(game);
            Run(0.2f);
            return game;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 10); i++)
            {
                Player.Frame(0.1f);
            }
        }

        public static void Load(int scene)
        {
            SceneManager.LoadScene(scene);
            Run(0.2f);
        }

        /// <summary>
        /// What the game printed while the action ran.
        /// </summary>
        public static string Output(Action action)
        {
            var before = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(before);
            }
            return output.ToString();
        }
    }
}
