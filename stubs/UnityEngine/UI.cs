// Stand-in for Unity's UI and SceneManagement.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int index)
        {
            // Loads at once; Unity loads next frame.
            Engine.objects.Clear();
            Engine.routines.Clear();
            Engine.scenes[index]();
        }
    }
}
