// Stand-in for the Unity engine's UI, scene management, event system and analytics modules. Not
// the real engine: nothing is drawn, scenes are the host's build methods and events are printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public float fillAmount = 1;
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
    }

    // Loading destroys the scene's objects at the end of the frame and runs the next scene's build.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.Load(sceneBuildIndex);
        public static void LoadScene(string sceneName) => Host.Load(Host.scenes.FindIndex(s => s.name == sceneName));
        public static Scene GetSceneAt(int index) => Host.Current;
        public static Scene GetActiveScene() => Host.Current;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            Console.WriteLine(customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
    }
}
