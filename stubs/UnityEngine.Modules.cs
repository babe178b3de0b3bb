// Stand-in for Unity's UI, scene and event-system modules (UnityEngine.UI,
// UnityEngine.SceneManagement, UnityEngine.EventSystems), plainly, with only what is called.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;

        public RectTransform rectTransform => transform;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public int buildIndex { get; internal set; }
    }

    /// <summary>
    /// There are no scene files: each scene in the build is a name and the code that builds its
    /// objects. A load happens at the end of the frame, after the last scene's objects go.
    /// </summary>
    public static class SceneManager
    {
        private static readonly List<KeyValuePair<string, Action>> s_build = new List<KeyValuePair<string, Action>>();
        private static Scene s_active = new Scene { buildIndex = -1 };
        private static int s_pending = -1;

        public static void AddToBuild(string name, Action build)
        {
            s_build.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static Scene GetActiveScene()
        {
            return s_active;
        }

        public static void LoadScene(int buildIndex)
        {
            s_pending = buildIndex;
        }

        public static void LoadScene(string name)
        {
            LoadScene(s_build.FindIndex(scene => scene.Key == name));
        }

        internal static void LoadPending()
        {
            if (s_pending < 0)
            {
                return;
            }
            Player.DestroySceneObjects();
            s_active = new Scene { name = s_build[s_pending].Key, buildIndex = s_pending };
            s_pending = -1;
            Debug.Log("[scene] " + s_active.name);
            s_build[s_active.buildIndex].Value();
        }

        internal static void Reset()
        {
            s_build.Clear();
            s_active = new Scene { buildIndex = -1 };
            s_pending = -1;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta;
        public Vector2 position;
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
