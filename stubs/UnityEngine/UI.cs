// Stand-in for Unity's UI: a plain replacement that holds what the scripts set; nothing is drawn.
using UnityEngine.Events;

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
        public readonly UnityEvent onClick = new UnityEvent();

        public Image image => GetComponent<Image>();
    }

    public class Slider : Component
    {
        public float value;
        public float maxValue = 1;
    }
}
