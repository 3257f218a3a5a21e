// Stand-in for Unity's UI: Text, Image, Slider and Button hold what the scripts set; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Slider : Behaviour
    {
        float current;
        public float minValue, maxValue = 1;
        public float value { get => current; set => current = System.Math.Clamp(value, minValue, maxValue); }
    }

    public class Button : Behaviour { }
}
