// Stand-ins for the engine's UI and scene management, as in UnityEngine.cs: only what the scripts use.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    // Only so that LaunchMisil's using compiles: no script calls it.
    public static class SceneManager
    {
    }
}
