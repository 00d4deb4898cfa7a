// Stand-in for the engine's UI types (UnityEngine.UI) and pointer events (UnityEngine.EventSystems):
// the members the game's scripts call. Engine.cs delivers the taps and drags.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
        public bool raycastTarget = true;
        public bool preserveAspect;

        // No art is drawn, so a sprite has no size of its own to take.
        public void SetNativeSize() { }
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Button : Behaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        // onClick fires only while the Button is enabled.
        public void OnPointerClick(PointerEventData eventData)
        {
            if (enabled) onClick.Invoke();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

// The scripts name these namespaces in using lines; nothing of them is called.
namespace UnityEngine.AI { internal class NamespacePlaceholder { } }
namespace UnityEngine.Advertisements { internal class NamespacePlaceholder { } }
namespace UnityEngine.SceneManagement { internal class NamespacePlaceholder { } }
