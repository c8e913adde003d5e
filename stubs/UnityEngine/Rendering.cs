// Stand-in for the Unity engine (UnityEngine): camera projection, and the values of renderers, materials,
// textures, animators, audio and the immediate-mode GUI. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    // A perspective camera looking along its transform's forward axis.
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public float fieldOfView = 60f;

        Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
        float tanHalf { get { return Mathf.Tan(fieldOfView * Mathf.PI / 360f); } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Rect p = pixelRect;
            float vx = (position.x - p.x) / p.width * 2f - 1f, vy = (position.y - p.y) / p.height * 2f - 1f;
            Vector3 dir = new Vector3(vx * tanHalf * p.width / p.height, vy * tanHalf, 1f);
            return new Ray(transform.position, transform.rotation * dir);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Rect p = pixelRect;
            Vector3 c = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float vx = c.x / (c.z * tanHalf * p.width / p.height), vy = c.y / (c.z * tanHalf);
            return new Vector3(p.x + (vx + 1f) / 2f * p.width, p.y + (vy + 1f) / 2f * p.height, c.z);
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public static Texture2D whiteTexture { get; } = new Texture2D { name = "white" };
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            _colors = new Dictionary<string, Color>(source._colors);
            _textures = new Dictionary<string, Texture>(source._textures);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string name, Color value) { _colors[name] = value; }
        public Color GetColor(string name) { Color c; return _colors.TryGetValue(name, out c) ? c : Color.white; }
        public void SetTexture(string name, Texture value) { _textures[name] = value; }
    }

    // Each renderer gets its own material the first time it is asked for one.
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material();
        [System.NonSerialized] bool _ownMaterial;

        public Material material
        {
            get
            {
                if (!_ownMaterial) { sharedMaterial = new Material(sharedMaterial); _ownMaterial = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; _ownMaterial = true; }
        }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] _positions = new Vector3[2];

        public int positionCount
        {
            get { return _positions.Length; }
            set { System.Array.Resize(ref _positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= _positions.Length) { Debug.LogError("SetPosition index out of bounds"); return; }
            _positions[index] = position;
        }
        public Vector3 GetPosition(int index) { return _positions[index]; }
    }

    // Keeps the state it was told to play.
    public class Animator : Behaviour
    {
        public string playingState { get; private set; }
        public void Play(string stateName) { playingState = stateName; }
        public void StopPlayback() { playingState = null; }
    }

    public class AudioClip : Object { }

    // Keeps what was played.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        /// <summary>
        /// isPlaying stays true after Play until Stop, whatever the clip's length, whereas in Unity
        /// it turns false when a clip that does not loop ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class CanvasGroup : Behaviour
    {
        float _alpha = 1f;
        public float alpha { get { return _alpha; } set { _alpha = Mathf.Clamp01(value); } }
    }

    // Records the colour of each texture drawn in the current frame.
    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static readonly List<Color> drawnColors = new List<Color>();
        public static void DrawTexture(Rect position, Texture image) { drawnColors.Add(color); }
    }
}
