// Stand-in of the Unity engine for running the game without it: engine components and assets.
// No rendering, sound or real physics: renderers, audio and particles keep their state; cameras
// do real projection math; box colliders give axis-aligned overlap tests and ray casts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { internal Texture() { } }
    public class Texture2D : Texture { }

    public class Material : Object
    {
        internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Texture mainTexture { internal get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { internal get; set; } = new Vector2(1, 1);
        public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
        internal override Object CloneAsset()
        {
            var m = new Material { name = name, mainTexture = mainTexture, mainTextureOffset = mainTextureOffset, mainTextureScale = mainTextureScale };
            foreach (var kv in colors) m.colors[kv.Key] = kv.Value;
            return m;
        }
    }

    public class Renderer : Component
    {
        bool isEnabled = true;
        Material mat;
        internal Renderer() { }
        public bool enabled { get => isEnabled; set => isEnabled = value; }
        // A per-renderer material, made blank on first use.
        public Material material { get => mat ??= new Material { name = name }; set => mat = value; }
        internal override void OnCloned() { if (mat != null) mat = (Material)mat.CloneAsset(); }
    }
    public class MeshRenderer : Renderer { internal MeshRenderer() { } }
    public class TrailRenderer : Renderer { internal TrailRenderer() { } public float time { private get; set; } = 5; }

    public class TextMesh : Component { internal TextMesh() { } public string text { get; set; } = ""; }
    public class GUIText : Behaviour { internal GUIText() { } public string text { get; set; } = ""; }
    public class LensFlare : Behaviour { internal LensFlare() { } public float brightness { get; set; } = 1; }

    public class ParticleSystem : Component
    {
        internal bool playing;
        internal ParticleSystem() { }
        public bool enableEmission { private get; set; } = true;
        public float playbackSpeed { private get; set; } = 1;
        public void Play() => playing = true;
    }

    public class ParticleEmitter : Component
    {
        internal ParticleEmitter() { }
        public float minEmission { private get; set; }
        public float maxEmission { private get; set; }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        internal AudioSource() { }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        /// <summary>
        /// isPlaying stays true after Play until Stop or Pause is called, because no clip ever
        /// plays out here; in Unity it turns false by itself when a non-looping clip reaches its
        /// end.
        /// </summary>
        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
        public void Pause() => playing = false;
    }

    public class AudioListener : Behaviour
    {
        internal AudioListener() { }
        public static float volume { private get; set; } = 1;
    }

    public sealed class AnimationState
    {
        internal bool playing;
        internal float time;            // normalized
        internal float length = 1;      // seconds: clips have no data here, so every clip lasts 1 s
        internal AnimationState() { }
        public float speed { internal get; set; } = 1;
        public float normalizedTime => time;
    }

    // Legacy animation: clips are made on first use; a playing clip advances its normalized time
    // with deltaTime * speed / length and stops at its end (1, or 0 when played backwards).
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        List<string> queue = new List<string>();

        internal Animation() { }

        public AnimationState this[string name] => State(name);

        AnimationState State(string name)
        {
            if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState();
            return s;
        }

        bool AnyPlaying { get { foreach (var s in states.Values) if (s.playing) return true; return false; } }

        // Play does not rewind a finished clip (Rewind does), so a clip held at its end stays there.
        // There is one layer here: playing a clip stops all others, whatever the mode.
        public bool Play(string animation) => PlayClip(animation);
        public bool Play(string animation, PlayMode mode) => PlayClip(animation);
        bool PlayClip(string animation)
        {
            var st = State(animation);
            foreach (var s in states.Values) if (s != st) s.playing = false;
            st.playing = true;
            return true;
        }
        /// <summary>
        /// CrossFade switches to the clip at once and ignores fadeLength, where Unity blends the
        /// clips over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) => PlayClip(animation);

        public AnimationState PlayQueued(string animation) => PlayQueued(animation, QueueMode.CompleteOthers);
        // CompleteOthers (the only mode here): starts at once when nothing plays, else after the others.
        public AnimationState PlayQueued(string animation, QueueMode queue)
        {
            var st = State(animation);
            if (!AnyPlaying) { PlayClip(animation); st.time = 0; }
            else this.queue.Add(animation);
            return st;
        }
        public AnimationState CrossFadeQueued(string animation, float fadeLength) => PlayQueued(animation);
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) => PlayQueued(animation, queue);

        public bool IsPlaying(string name) => states.TryGetValue(name, out var s) && s.playing;
        public void Rewind(string name) => State(name).time = 0;
        public void Stop()
        {
            foreach (var s in states.Values) { s.playing = false; s.time = 0; }
            queue.Clear();
        }

        internal void Advance(float dt)
        {
            foreach (var s in states.Values)
            {
                if (!s.playing) continue;
                s.time += dt * s.speed / s.length;
                if (s.time >= 1 && s.speed >= 0) { s.time = 1; s.playing = false; }
                else if (s.time <= 0 && s.speed < 0) { s.time = 0; s.playing = false; }
            }
            if (queue.Count > 0 && !AnyPlaying)
            {
                var st = State(queue[0]);
                queue.RemoveAt(0);
                st.time = 0; st.playing = true;
            }
        }

        internal override void OnCloned()
        {
            states = new Dictionary<string, AnimationState>();
            queue = new List<string>();
        }
    }

    public class Camera : Behaviour
    {
        internal Camera() { }
        public float fieldOfView { get; set; } = 60;
        public float orthographicSize { get; } = 5;

        // The enabled camera of an active object named "Main Camera" (else the first such object's).
        public static Camera main
        {
            get
            {
                // Cameras are found here by the object name "Main Camera", and a disabled one is
                // returned when no enabled one exists; Unity looks for the MainCamera tag and
                // gives null when no enabled camera has it.
                if (!Scene.byName.TryGetValue("Main Camera", out var list)) return null;
                Camera first = null;
                foreach (var go in list)
                {
                    if (go.destroyed || !go.active || !go.inScene) continue;
                    if (go.camera.enabled) return go.camera;
                    first ??= go.camera;
                }
                return first;
            }
        }

        float TanHalf => (float)Math.Tan(fieldOfView * Math.PI / 360.0);
        static float Aspect => Screen.height == 0 ? 1 : (float)Screen.width / Screen.height;

        // Perspective projection: the camera looks along its +z; z of the result is the depth.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var t = transform;
            var p = t.rotation.Inverse() * (position - t.position);
            float d = Math.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
            float th = TanHalf;
            float nx = p.x / (d * th * Aspect), ny = p.y / (d * th);
            return new Vector3((nx + 1) * 0.5f * Screen.width, (ny + 1) * 0.5f * Screen.height, p.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var t = transform;
            float th = TanHalf;
            // The ray starts at the camera's own position, where Unity's ray starts on the
            // camera's near plane.
            var local = new Vector3((2 * position.x / Screen.width - 1) * th * Aspect, (2 * position.y / Screen.height - 1) * th, 1);
            return new Ray(t.position, t.rotation * local);
        }
    }

    // Colliders take part in physics (collision messages, ray casts) only when attached by the
    // host (Host.Attach) or cloned from such a collider; blank ones made by lookups do not.
    public class Collider : Component
    {
        static int ids;
        internal int id = ++ids;
        internal Collider() { }
        internal bool physical;
        internal override void OnCloned() => id = ++ids;
        internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
    }

    public class BoxCollider : Collider
    {
        internal BoxCollider() { }
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);

        /// <summary>
        /// The box ignores the object's rotation and stays aligned with the world axes, with its
        /// center scaled but not turned; Unity's box collider rotates with its object.
        /// </summary>
        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            var t = transform; var s = t.lossyScale;
            var c = t.position + Vector3.Scale(center, s);
            var e = Vector3.Scale(size, Vector3.Abs(s)) / 2;
            min = c - e; max = c + e;
        }
    }

    public class Collision
    {
        internal Collider other;
        internal Collision() { }
        public Collider collider => other;
    }

    public struct RaycastHit
    {
        internal Vector3 p, n;
        internal Collider c;
        public Vector3 point => p;
        public Vector3 normal => n;
        public Collider collider => c;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static bool Live(Collider c) => c.physical && !c.destroyed && c.go.active && c.go.inScene && !c.go.destroyed;

        static bool HasHandlers(GameObject go)
        {
            foreach (var c in go.components)
                if (c is MonoBehaviour b && (b.Msgs.OnCollisionEnter != null || b.Msgs.OnCollisionStay != null)) return true;
            return false;
        }

        // After each fixed step: overlapping boxes send OnCollisionEnter (first step) / OnCollisionStay.
        internal static void Step()
        {
            var list = new List<(Collider c, Vector3 min, Vector3 max, bool h)>();
            foreach (var c in Scene.colliders)
                if (Live(c)) { c.Bounds(out var mn, out var mx); list.Add((c, mn, mx, HasHandlers(c.go))); }
            list.Sort((a, b) => a.min.x.CompareTo(b.min.x));
            var now = new HashSet<(Collider, Collider)>();
            var events = new List<(Collider a, Collider b, bool enter)>();
            for (int i = 0; i < list.Count; i++)
            {
                var a = list[i];
                for (int j = i + 1; j < list.Count && list[j].min.x <= a.max.x; j++)
                {
                    var b = list[j];
                    // No rigidbody is needed here: any two live boxes on different objects that
                    // overlap give messages when either object has a collision method.
                    // OnCollisionExit is never sent, where Unity needs a rigidbody on one side and
                    // also sends the exit.
                    if ((!a.h && !b.h) || a.c.go == b.c.go) continue;
                    if (a.max.y < b.min.y || b.max.y < a.min.y || a.max.z < b.min.z || b.max.z < a.min.z) continue;
                    var key = a.c.id < b.c.id ? (a.c, b.c) : (b.c, a.c);
                    now.Add(key);
                    events.Add((a.c, b.c, !contacts.Contains(key)));
                }
            }
            contacts = now;
            foreach (var (a, b, enter) in events)
            {
                Deliver(a.go, b, enter);
                Deliver(b.go, a, enter);
            }
        }

        static void Deliver(GameObject go, Collider other, bool enter)
        {
            if (go.destroyed || !go.active) return;
            var col = new Collision { other = other };
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed)
                    Scene.Call(b, enter ? b.Msgs.OnCollisionEnter : b.Msgs.OnCollisionStay, col);
        }

        /// <summary>
        /// The default mask here is -1, every layer, so objects on the Ignore Raycast layer (2) are
        /// hit too; Unity's default mask leaves that layer out.
        /// </summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) => Linecast(start, end, out hitInfo, -1);
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            var d = end - start;
            return Cast(start, d.normalized, d.magnitude, layerMask, out hitInfo);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) => Cast(ray.origin, ray.direction.normalized, distance, -1, out hitInfo);

        // Nearest box along the segment (slab method); boxes containing the start are not hit.
        static bool Cast(Vector3 o, Vector3 dir, float dist, int mask, out RaycastHit hit)
        {
            hit = default;
            float best = float.MaxValue; bool found = false;
            foreach (var c in Scene.colliders)
            {
                if (!Live(c) || (mask & (1 << c.go.layer)) == 0) continue;
                c.Bounds(out var mn, out var mx);
                float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; int axis = -1;
                bool miss = false;
                for (int k = 0; k < 3 && !miss; k++)
                {
                    float ok = o[k], dk = dir[k], lo = mn[k], hi = mx[k];
                    if (Math.Abs(dk) < 1e-9f) { if (ok < lo || ok > hi) miss = true; continue; }
                    float t1 = (lo - ok) / dk, t2 = (hi - ok) / dk;
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > tmin) { tmin = t1; axis = k; }
                    if (t2 < tmax) tmax = t2;
                    if (tmin > tmax) miss = true;
                }
                if (miss || axis < 0 || tmin < 0 || tmin > dist || tmin >= best) continue;
                best = tmin; found = true;
                var n = Vector3.zero;
                float sign = dir[axis] > 0 ? -1 : 1;
                if (axis == 0) n.x = sign; else if (axis == 1) n.y = sign; else n.z = sign;
                hit = new RaycastHit { p = o + dir * tmin, n = n, c = c };
            }
            return found;
        }
    }

    public static class Resources
    {
        // No assets here: every path gives a blank texture named after it.
        public static Object Load(string path) => new Texture2D { name = path };
    }
}
