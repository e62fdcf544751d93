// Stand-ins for UnityEngine.UI, UnityEngine.SceneManagement and UnityEngine.EventSystems as the game
// calls them, written here; not taken from Unity. A Button calls what the scene wired to it.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public Action onClick;
        public virtual void Click() => onClick?.Invoke();
    }

    /// <summary>A click flips isOn, then calls what is wired.</summary>
    public class Toggle : Button
    {
        public bool isOn;

        public override void Click()
        {
            isOn = !isOn;
            base.Click();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.nextScene = sceneName;
        public static Scene GetSceneAt(int index) => new Scene { name = Host.scene };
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
