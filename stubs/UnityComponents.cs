// Stand-in for the Unity engine's built-in components (UnityEngine, UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): they keep their values; nothing is drawn or heard, art is blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Texture : Object { }
    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second in this stub, so an AudioSource that doesn't loop stops one
        /// second after Play; in Unity the length is the clip's real duration.
        /// </summary>
        public float length = 1f;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public struct MinMaxGradient
        {
            public Color colorMin, colorMax;
            public MinMaxGradient(Color min, Color max)
            {
                colorMin = min;
                colorMax = max;
            }
        }

        public struct MinMaxCurve
        {
            public float constantMin, constantMax;
            public MinMaxCurve(float min, float max)
            {
                constantMin = min;
                constantMax = max;
            }
        }

        // Writes through to its particle system, as the engine's module does.
        public struct MainModule
        {
            internal ParticleSystem system;
            public MinMaxGradient startColor { get { return system.startColor; } set { system.startColor = value; } }
            public MinMaxCurve startSize { get { return system.startSize; } set { system.startSize = value; } }
        }

        MinMaxGradient startColor;
        MinMaxCurve startSize;

        public MainModule main { get { return new MainModule { system = this }; } }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        /// <summary>
        /// The argument is ignored here and no child system starts; in Unity, true also plays the
        /// particle systems under this one.
        /// </summary>
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        bool playing;
        float startTime;

        // A clip that doesn't loop stops at its end.
        public bool isPlaying { get { return playing && (loop || clip == null || Time.time - startTime < clip.length); } }
        public void Play()
        {
            playing = true;
            startTime = Time.time;
        }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    // Immediate-mode GUI of the promo demo (not placed in a scene): nothing is drawn and no button is ever pressed.
    public class Font : Object { }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public Font font;
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState();
        public GUIStyle() { }
        /// <summary>
        /// Only the font size and font are copied here, so the normal and hover text colors of the
        /// copy start fresh; Unity's copy constructor copies every setting of the style.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            font = other.font;
        }
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor = Color.black;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Objects)
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && go.tag == "MainCamera" && c.enabled && go.activeInHierarchy) return c;
                }
                return null;
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction a) { listeners.Add(a); }
        // A listener's exception is logged and the other listeners still run, as in the engine.
        public void Invoke()
        {
            foreach (UnityAction a in listeners.ToArray())
            {
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Outline : Behaviour
    {
        public Color effectColor = Color.black;
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite, pressedSprite, disabledSprite;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public bool interactable = true;
        public SpriteState spriteState;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem system) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : Behaviour
    {
        static readonly EventSystem instance = new EventSystem();

        public static EventSystem current { get { return instance; } }

        // Nothing is drawn, so a touch hits no UI.
        public void RaycastAll(PointerEventData data, List<RaycastResult> results) { results.Clear(); }
    }
}
