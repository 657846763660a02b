// Stand-in for the game engine's physics 2D, navigation, animation, audio, rendering, UI, text and
// scene management (UnityEngine, UnityEngine.AI, UnityEngine.Audio, UnityEngine.UI,
// UnityEngine.SceneManagement, TMPro): the types and members the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity applies the step's time and 1/mass to the force, so for mass 1 the result matches. The
    /// stub has no mass field to change that.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;

        // A force changes the velocity by force / mass times the step; the mass is 1.
        public void AddForce(Vector2 force) => velocity += force * Host.FrameTime;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position + Vector3.Scale(offset, scale), new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), 0));
            }
        }
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> contacts = new(), triggers = new();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            // Each collider is tested as its axis-aligned bounds box, while Unity tests the
            // collider's real shape. Each hit becomes the new distance limit, so the nearest box
            // wins.
            foreach (Collider2D collider in Host.Live<Collider2D>().Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0))
            {
                Bounds box = collider.bounds;
                float near = 0f, far = distance;
                Clip(origin.x, direction.x, box.min.x, box.max.x, ref near, ref far);
                Clip(origin.y, direction.y, box.min.y, box.max.y, ref near, ref far);
                if (near <= far)
                {
                    hit.collider = collider;
                    distance = near;
                }
            }
            return hit;
        }

        // Narrows [near, far] to the part of the ray that lies between min and max on one axis.
        static void Clip(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(direction) < 1e-6f)
            {
                if (origin < min || origin > max)
                    far = -1f;
                return;
            }
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
        }

        static bool Overlap(Bounds a, Bounds b, out float dx, out float dy)
        {
            dx = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
            dy = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
            return dx > 0 && dy > 0;
        }

        internal static void Clear()
        {
            contacts.Clear();
            triggers.Clear();
        }

        // One physics step: agents and bodies move, dynamic bodies are pushed out of solids, then
        // collision and trigger messages go out.
        internal static void Step()
        {
            float step = Host.FrameTime;
            foreach (UnityEngine.AI.NavMeshAgent agent in Host.Live<UnityEngine.AI.NavMeshAgent>().Where(a => a.enabled))
                agent.Move(step);
            List<Collider2D> colliders = Host.Live<Collider2D>().Where(c => c.enabled).ToList();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D body in Host.Live<Rigidbody2D>())
            {
                if (!body.isKinematic)
                    body.velocity += Vector2.down * (9.81f * step);
                body.transform.position += (Vector3)(body.velocity * step);
                if (body.isKinematic)
                    continue;
                foreach (Collider2D mine in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
                    foreach (Collider2D other in colliders.Where(c => c.gameObject != body.gameObject && !c.isTrigger))
                    {
                        Bounds a = mine.bounds, b = other.bounds;
                        if (!Overlap(a, b, out float dx, out float dy))
                            continue;
                        if (dx < dy)
                        {
                            body.transform.position += new Vector3(a.center.x < b.center.x ? -dx : dx, 0, 0);
                            body.velocity.x = 0;
                        }
                        else
                        {
                            body.transform.position += new Vector3(0, a.center.y < b.center.y ? -dy : dy, 0);
                            body.velocity.y = 0;
                        }
                        touching.Add((mine, other));
                    }
            }
            foreach ((Collider2D a, Collider2D b) in touching.Where(pair => !contacts.Contains(pair)))
            {
                // Only OnCollisionEnter2D is sent. Unity also sends OnCollisionStay2D and
                // OnCollisionExit2D.
                Host.SendTo(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                Host.SendTo(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
            }
            contacts = touching;

            var overlapping = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].gameObject != colliders[j].gameObject
                        && Overlap(colliders[i].bounds, colliders[j].bounds, out _, out _))
                        overlapping.Add((colliders[i], colliders[j]));
            // Trigger messages go to any overlapping pair that has a trigger, even when neither
            // object has a Rigidbody2D, which Unity requires.
            foreach ((Collider2D a, Collider2D b) in overlapping.Concat(triggers.Where(pair => !overlapping.Contains(pair))))
            {
                string message = !overlapping.Contains((a, b)) ? "OnTriggerExit2D" : triggers.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Host.SendTo(a.gameObject, message, b);
                Host.SendTo(b.gameObject, message, a);
            }
            triggers = overlapping;
        }
    }

    public static class LayerMask
    {
        static readonly Dictionary<string, int> layers = new() { ["Default"] = 0 };

        /// <summary>
        /// An unknown name gets the next free layer number here. Unity returns -1 instead.
        /// </summary>
        public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out int layer) ? layer : layers[layerName] = layers.Count;

        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (mask, name) => mask | 1 << NameToLayer(name));
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new();
        readonly Dictionary<string, float> floats = new();
        readonly List<(string parameter, float seconds, string message)> clipEvents = new();

        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
        public void SetFloat(string name, float value) => floats[name] = value;

        public void SetBool(string name, bool value)
        {
            if (value && !GetBool(name))
                foreach (var clipEvent in clipEvents.Where(e => e.parameter == name))
                    Host.Schedule(this, clipEvent.seconds, () => Host.SendTo(gameObject, clipEvent.message));
            bools[name] = value;
        }

        // Host's part (the animation clips would hold it): when bool parameter turns true, message
        // goes to this object after seconds.
        public void AddClipEvent(string parameter, float seconds, string message) => clipEvents.Add((parameter, seconds, message));
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public bool flipX;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public class Canvas : Behaviour { }

    public class AudioClip : Object
    {
        public float length;

        // A silent clip of lengthSamples / frequency seconds.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    // Plays nothing: it only keeps whether it is playing, until its clip's end or Stop.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        bool playing;
        float startedAt;

        public bool isPlaying => playing && (clip == null || Time.time < startedAt + clip.length);

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
        }

        public void Stop() => playing = false;
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Only the quitting event fires and the process keeps running, unlike a Unity player
        /// build, which exits.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 velocity;
        public bool updateRotation, updateUpAxis;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            // This always returns true because there is no navigation mesh to check against,
            // unlike Unity, which can refuse a destination.
            return true;
        }

        // Moves straight at the destination at speed.
        internal void Move(float step)
        {
            if (destination == null)
                return;
            Vector3 gap = destination.Value - transform.position, move = gap.magnitude <= speed * step ? gap : gap * (speed * step / gap.magnitude);
            transform.position += move;
            velocity = move * (1 / step);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        // Host's part: the snapshot the mix is in.
        public AudioMixerSnapshot current;
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer;

        /// <summary>
        /// The snapshot takes over at once and timeToReach is ignored. Unity blends to the snapshot
        /// over that time.
        /// </summary>
        public void TransitionTo(float timeToReach) => audioMixer.current = this;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene changes at the end of the frame.
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }

    public class Image : Component { }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
