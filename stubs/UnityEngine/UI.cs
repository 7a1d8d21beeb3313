// A plain stand-in for the Unity engine: the UI, event system and scene manager data that the scripts use; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public void Select() => EventSystems.EventSystem.current.SetSelectedGameObject(gameObject);
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        // The one last added.
        public static EventSystem current;

        public EventSystem()
        {
            current = this;
        }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    // There are no scene files: loading records the name as the active scene.
    public static class SceneManager
    {
        internal static string active;

        public static Scene GetActiveScene() => new Scene { name = active };

        public static AsyncOperation LoadSceneAsync(string name)
        {
            active = name;
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        readonly int frame = Time.frameCount;

        public bool isDone => Time.frameCount > frame;
    }
}
