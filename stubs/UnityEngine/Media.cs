// A plain stand-in for the Unity engine, not Unity itself: UI, sprites, animation and audio as
// state that the game's scripts set and the host reads. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Font : Object { }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, name = "sprite " + texture.width + "x" + texture.height };
        }
    }

    /// Play records the state it is in; SetTrigger records the last trigger.
    public class Animator : Behaviour
    {
        public string state = "", trigger = "";
        public void Play(string stateName) { state = stateName; }
        public void SetTrigger(string name) { trigger = name; }
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float startedAt = -1;
        public bool isPlaying { get { return startedAt >= 0 && (clip == null || Time.time - startedAt < clip.length); } }
        public void Play() { startedAt = Time.time; }
        public void Stop() { startedAt = -1; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : Color.white; }
        public void SetColor(string property, Color c) { colors[property] = c; }
        internal Material Copy() { Material m = new Material(); foreach (KeyValuePair<string, Color> kv in colors) m.colors[kv.Key] = kv.Value; return m; }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { return (GameObject.FindWithTag("MainCamera") ?? Engine.FindComponent(typeof(Camera), false)?.gameObject)?.GetComponent<Camera>(); } }

        /// Screen pixels to world units: the screen's centre is the origin, 100 pixels a unit.
        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(new Vector3((p.x - Screen.width / 2f) / 100f, (p.y - Screen.height / 2f) / 100f, -10), Vector3.forward);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool IsActive() { return isActiveAndEnabled; }
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        public float value;
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition = 1;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        public static AudioMixerSnapshot current;
        public void TransitionTo(float timeToReach) { current = this; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform { }
}
