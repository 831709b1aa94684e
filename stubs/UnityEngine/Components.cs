// Stand-in for the Unity engine: renderers and materials, textures, animations, audio, particles,
// lights, GUI texts and textures, fonts and web forms. Nothing is drawn or heard: what would be
// stays as state that a caller can read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Font : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color color = Color.white;
        public Texture mainTexture;

        public Material() { }
        public Material(Material source)
        {
            name = source.name; color = source.color; mainTexture = source.mainTexture;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out Color c) ? c : Color.white;
        public void SetColor(string propertyName, Color value) => colors[propertyName] = value;
    }

    /// <summary>Draws a unit mesh scaled by its transform; its material is its own copy once read, as in Unity.</summary>
    public class Renderer : Component
    {
        Material shared;
        bool own;

        public Material material
        {
            get
            {
                if (!own && shared != null) { shared = new Material(shared); own = true; }
                return shared;
            }
            set { shared = value; own = false; }
        }

        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);

        internal override Component Copy()
        {
            var c = (Renderer)base.Copy();
            c.own = false;
            return c;
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1, length, time;
    }

    public enum WrapMode { Default, Once, Loop }

    public enum QueueMode { CompleteOthers, PlayNow }

    /// <summary>Plays one clip at a time in scaled time, then the queued ones; a disabled one stands still.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        Queue<string> queue = new Queue<string>();
        AnimationState current;
        float last;
        public WrapMode wrapMode;

        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { name = newName, length = clip.length };

        void Advance()
        {
            float dt = Time.time - last;
            last = Time.time;
            if (!enabled) return;
            while (current != null && dt > 0)
            {
                current.time += dt * current.speed;
                if (wrapMode == WrapMode.Loop || current.time < current.length) return;
                dt = (current.time - current.length) / current.speed;
                current = null;
                if (queue.Count > 0) Begin(queue.Dequeue());
            }
        }

        void Begin(string animation)
        {
            if (!states.TryGetValue(animation, out AnimationState s)) return;
            current = s;
            s.time = 0;
        }

        public bool Play() => Play(states.Keys.FirstOrDefault() ?? "");
        public bool Play(string animation)
        {
            Advance();
            queue.Clear();
            Begin(animation);
            return states.ContainsKey(animation);
        }

        public void CrossFade(string animation, float fadeLength = 0.3f) => Play(animation);

        public AnimationState PlayQueued(string animation, QueueMode mode)
        {
            Advance();
            queue.Enqueue(animation);
            if (current == null) Begin(queue.Dequeue());
            return states.GetValueOrDefault(animation);
        }

        public void Stop() { current = null; queue.Clear(); }

        public bool IsPlaying(string animation) { Advance(); return current?.name == animation; }

        public bool isPlaying { get { Advance(); return current != null; } }

        /// <summary>The clips' states, then a clone for each queued clip, as Unity lists them.</summary>
        public IEnumerator GetEnumerator() => states.Values.Concat(queue.Select(n => new AnimationState { name = n + " - Queued Clone" })).ToArray().GetEnumerator();

        internal override Component Copy()
        {
            var c = (Animation)base.Copy();
            c.states = states.Values.ToDictionary(s => s.name, s => new AnimationState { name = s.name, speed = s.speed, length = s.length });
            c.queue = new Queue<string>();
            c.current = null;
            return c;
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>Plays its clip for the clip's length, or for ever when looping; what it starts is noted in Engine.Played.</summary>
    public class AudioSource : Behaviour
    {
        float startedAt = -1;
        public AudioClip clip;
        public float volume = 1;
        public bool loop;

        public void Play()
        {
            startedAt = Time.realtimeSinceStartup;
            if (clip) Engine.Played.Add(clip.name);
        }

        public void Stop() => startedAt = -1;
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1) { if (oneShot) Engine.Played.Add(oneShot.name); }
        public bool isPlaying => startedAt >= 0 && clip != null && (loop || Time.realtimeSinceStartup - startedAt < clip.length);
    }

    public class ParticleSystem : Component
    {
        public bool loop, isPlaying;
        public float startSize = 1, duration = 1;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleAnimator : Component
    {
        public Color[] colorAnimation = new Color[5];
    }

    public class Light : Behaviour
    {
        public float range = 10;
    }

    public class GUIText : Behaviour
    {
        Material textMaterial;
        public string text = "";
        public Font font;
        public int fontSize;
        public Material material => textMaterial ??= new Material();
    }

    /// <summary>A texture on screen: centred on its viewport position, scaled by the screen, plus its pixel inset.</summary>
    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;

        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 p = transform.position, s = transform.localScale;
            float w = s.x * Screen.width, h = s.y * Screen.height;
            var r = new Rect(p.x * Screen.width - w / 2 + pixelInset.x, p.y * Screen.height - h / 2 + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
            return r.Contains(screenPosition);
        }
    }

    public class WWWForm
    {
        readonly List<string> fields = new List<string>();
        public void AddField(string fieldName, string value) => fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value));
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
    }
}
