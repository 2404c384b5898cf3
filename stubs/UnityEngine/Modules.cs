// Stand-in for part of Unity: UI, audio mixer and scene management, holding their values in memory.
// Video and EventSystems are declared only, since src/ names them in its usings.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
        public int fontSize = 14;
    }

    public class Image : Component
    {
        public float fillAmount = 1;
        public Color color = new Color(1, 1, 1);
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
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
    /// A load takes effect at the end of the frame. A name gets its build index the first time it
    /// is loaded.
    /// </summary>
    public static class SceneManager
    {
        internal static readonly List<string> built = new List<string>();
        internal static Scene active;
        internal static string requested;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            requested = sceneName;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            requested = built[sceneBuildIndex];
        }

        internal static void Activate(string sceneName)
        {
            if (!built.Contains(sceneName))
            {
                built.Add(sceneName);
            }
            active = new Scene { name = sceneName, buildIndex = built.IndexOf(sceneName) };
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Component
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Component
    {
    }
}
