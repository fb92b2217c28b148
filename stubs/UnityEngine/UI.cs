// Stand-in for Unity's UI components (UnityEngine.UI), with only the members the scripts call.
// Nothing is drawn. Unity itself is not rebuilt here.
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

    /// <summary>Its image is the Image on the same object.</summary>
    public class Button : Component
    {
        public bool interactable = true;

        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Slider : Component
    {
        public float value;
        public float maxValue = 1f;
    }
}
