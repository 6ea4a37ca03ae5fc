// Stand-in for the Unity engine: rendering, sound, animation and GUI as state. Nothing is drawn or
// played: renderers, cameras and animators keep what the scripts set, sound calls and GUI calls are
// recorded, and the host prints them.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Art is a blank placeholder of a size, centred on its pivot.</summary>
    public class Sprite : Object
    {
        public Sprite(string name, float width, float height)
        {
            this.name = name;
            bounds = new Bounds(new Vector3(width, height, 0));
        }

        public Bounds bounds { get; private set; }
    }

    public class Texture : Object { }
    public class Font : Object { }
    public class AudioClip : Object { }
    public class GUISkin : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public Color color = Color.white;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TextMesh : Renderer
    {
        public string text;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Component component in Host.LiveComponents())
                {
                    Camera camera = component as Camera;
                    if (camera != null && camera.enabled && camera.CompareTag("MainCamera"))
                        return camera;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Keeps its parameters for the report. The host can give it a looping clip (a length and the
    /// method its end event calls on the object's scripts) and what a bool's clip sets when the
    /// bool changes.
    /// </summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        public float clipLength;
        public string clipEndEvent;
        public System.Action<string, bool> boolClip;
        float clipTime;

        public Dictionary<string, bool> Bools { get; private set; } = new Dictionary<string, bool>();
        public List<string> Triggers { get; private set; } = new List<string>();

        public void SetBool(string name, bool value)
        {
            bool changed = GetBool(name) != value;
            Bools[name] = value;
            if (changed && boolClip != null)
                boolClip(name, value);
        }

        public bool GetBool(string name)
        {
            bool value;
            return Bools.TryGetValue(name, out value) && value;
        }

        public void SetTrigger(string name) { Triggers.Add(name); }

        internal void Advance()
        {
            if (!enabled || clipLength <= 0)
                return;
            clipTime += Time.deltaTime * speed;
            if (clipTime < clipLength)
                return;
            clipTime -= clipLength;
            Host.SendToScripts(gameObject, clipEndEvent);
        }
    }

    /// <summary>Each call prints a line; mute prints when it changes.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool muted;

        public bool mute
        {
            get { return muted; }
            set
            {
                if (muted != value)
                    Host.Print(name + " mute " + (value ? "on" : "off"));
                muted = value;
            }
        }

        public void Play() { Host.Print(name + " play " + (clip == null ? "nothing" : clip.name)); }
        public void Stop() { Host.Print(name + " stop"); }
        public void PlayOneShot(AudioClip oneShot) { Host.Print(name + " play one shot " + (oneShot == null ? "nothing" : oneShot.name)); }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }

    public class GUIText : Behaviour { }

    /// <summary>Records what is drawn in the frame; a button is pressed by the host's click in its rect.</summary>
    public static class GUI
    {
        public static GUISkin skin;

        public static void Box(Rect position, string text) { Host.Drawn.Add("box " + position + " " + text); }

        public static void Label(Rect position, Texture image)
        {
            Host.Drawn.Add("label " + position + " " + (image == null ? string.Empty : image.name));
        }

        public static void Label(Rect position, string text, GUIStyle style) { Host.Drawn.Add("label " + position + " " + text); }

        public static bool Button(Rect position, string text)
        {
            Host.Drawn.Add("button " + position + " " + text);
            return Host.click.HasValue && position.Contains(Host.click.Value);
        }
    }
}
