// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems): the elements keep their
// values, and the event system finds the elements under a point from screen rectangles the host sets.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        readonly List<Vector3> _vertices = new List<Vector3>();
        public int currentVertCount { get { return _vertices.Count; } }
        public void AddVert(Vector3 position) { _vertices.Add(position); }
        public void Clear() { _vertices.Clear(); }
    }

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        // Where the element sits on the screen, in pixels; set by the host.
        public Rect screenRect;
        // Vertices of the mesh built in the last frame.
        public int vertexCount { get; private set; }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            vh.AddVert(new Vector3(screenRect.x, screenRect.y));
            vh.AddVert(new Vector3(screenRect.x, screenRect.y + screenRect.height));
            vh.AddVert(new Vector3(screenRect.x + screenRect.width, screenRect.y + screenRect.height));
            vh.AddVert(new Vector3(screenRect.x + screenRect.width, screenRect.y));
        }

        internal void rebuild()
        {
            VertexHelper vh = new VertexHelper();
            OnPopulateMesh(vh);
            vertexCount = vh.currentVertCount;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        bool _isOn = true;
        // The scene's On Value Changed: called only when the value changes.
        public System.Action<bool> onValueChanged;
        public bool isOn { get { return _isOn; } set { if (_isOn == value) return; _isOn = value; if (onValueChanged != null) onValueChanged(value); } }
    }

    public class Slider : Selectable
    {
        public float minValue = 0f, maxValue = 1f;
        float _value;
        /// <summary>
        /// Values are clamped to the range as in Unity, but this stub raises no onValueChanged
        /// event and ignores whole-number rounding.
        /// </summary>
        public float value { get { return _value; } set { _value = value < minValue ? minValue : value > maxValue ? maxValue : value; } }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        /// <summary>
        /// The event system passed in is discarded here, while Unity's BaseEventData keeps it for
        /// its module and selection properties.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        void Awake() { current = this; }

        // The active raycast targets under the point, front-most (drawn last) first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            // This stub appends to raycastResults without clearing it first, whereas Unity's
            // RaycastAll clears the list before filling it.
            List<GameObject> order = new List<GameObject>();
            foreach (Transform root in EngineHost.liveComponents<Transform>().Where(t => t.parent == null).ToList())
                addInDrawOrder(root, order);
            foreach (GameObject go in Enumerable.Reverse(order))
            {
                UI.Graphic g = go.GetComponent<UI.Graphic>();
                if (g != null && g.enabled && g.raycastTarget && g.screenRect.Contains(eventData.position))
                    raycastResults.Add(new RaycastResult { gameObject = go });
            }
        }

        static void addInDrawOrder(Transform t, List<GameObject> order)
        {
            if (!t.gameObject.activeInHierarchy) return;
            order.Add(t.gameObject);
            foreach (Transform child in t) addInDrawOrder(child, order);
        }
    }
}
