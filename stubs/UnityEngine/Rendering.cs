// Stand-in for Unity's rendering and sound, without drawing or playing anything: renderers, sprites
// and clips as blank placeholders, the Animator's current state, AudioSource and the main camera.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A blank placeholder; the host makes them by name.</summary>
    public class Sprite : Object
    {
        public string name;
        public Sprite(string name = "sprite") { this.name = name; }
        public override string ToString() => name;
    }

    /// <summary>A blank placeholder; the host makes them by name.</summary>
    public class AudioClip : Object
    {
        public string name;
        public AudioClip(string name = "clip") { this.name = name; }
        public override string ToString() => name;
    }

    public class Material
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        internal Material Clone() => (Material)MemberwiseClone();
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        [NonSerialized] internal bool visible;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        [NonSerialized] internal string state;

        /// <summary>Sets the current state; a state already playing is not restarted.</summary>
        public void Play(string stateName) => state = stateName;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Records the clip as played; like Unity, it needs a clip.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip == null) throw new NullReferenceException("PlayClipAtPoint needs a clip");
            Host.Events.Add("clip:" + clip.name);
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>Half the view's height, in units; the width follows the aspect.</summary>
        public float orthographicSize = 5;
        public float aspect = 16f / 9f;

        /// <summary>The camera on the active object tagged MainCamera.</summary>
        public static Camera main =>
            Host.Scene().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>Whether a blank sprite, one unit square at the object's scale, is in the view.</summary>
        internal bool Sees(Transform t)
        {
            Vector3 c = transform.position, p = t.position, s = t.lossyScale;
            return Math.Abs(p.x - c.x) < orthographicSize * aspect + Math.Abs(s.x) / 2
                && Math.Abs(p.y - c.y) < orthographicSize + Math.Abs(s.y) / 2;
        }
    }
}
