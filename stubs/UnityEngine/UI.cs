// Stands in for the Unity engine's UI: texts and images, whose contents the host prints.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}
