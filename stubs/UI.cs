// Stand-in for Unity's UI (namespace UnityEngine.UI): the values that the scripts set.
namespace UnityEngine.UI
{
    public class Text : Component { public string text; }

    public class Slider : Component { public float value; }

    public class Image : Component { public float fillAmount; }
}
