// Stand-in for the Unity engine's rendering, audio and UI components: not Unity's code, a plain
// replacement. Nothing is drawn or heard; each holds the state that scripts set and read.
namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Renderer : Component { public bool enabled = true; }
    public class SpriteRenderer : Renderer
    {
        public bool flipX;
        public Color color = new Color(1, 1, 1, 1);
    }
    public class TrailRenderer : Renderer { }
    public class Camera : Behaviour { }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = new Color(1, 1, 1, 1); }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic { public float fillAmount = 1f; }
    public class InputField : Behaviour { public string text = ""; }
    public class CanvasScaler : Behaviour { public float matchWidthOrHeight; }
    public class ScrollRect : Behaviour { public float horizontalNormalizedPosition; }
    public class Toggle : Behaviour { public bool isOn; }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UIElements
{
    /// <summary>Not called: only here so that the namespace a script names exists.</summary>
    public class VisualElement { }
}
