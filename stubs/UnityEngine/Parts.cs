// Stands in for the Unity engine: physics, rendering, animation, sound, input and the yield
// instructions (UnityEngine namespace). Nothing is drawn or played; the state is kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationZ = 64
    }

    public enum ForceMode
    {
        Impulse = 1
    }

    // Integrated each physics step, with drag and frozen position axes; no gravity.
    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        // The game only pushes with impulses: the velocity changes by force / mass at once.
        public void AddRelativeForce(Vector3 force, ForceMode mode) => velocity += transform.rotation * force / mass;

        /// <summary>
        /// Rotation is never integrated, so the FreezeRotation flags have no effect here, unlike a
        /// Unity body, which turns.
        /// </summary>
        internal void Integrate(float dt)
        {
            velocity /= 1 + drag * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
            transform.position += velocity * dt;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    // An axis-aligned box around the object's position.
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(BoxCollider other)
        {
            var d = transform.position + center - other.transform.position - other.center;
            var reach = (size + other.size) / 2;
            return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
        }

        public float GetFloat(string name) => floats.GetValueOrDefault(name);
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class Renderer : Component
    {
        Material current;
        bool own;

        public Material sharedMaterial
        {
            get => current;
            set { current = value; own = false; }
        }

        // The renderer's own instance, copied from the shared material on first use.
        public Material material
        {
            get
            {
                if (!own && current != null) current = new Material(current);
                own = true;
                return current;
            }
            set { current = value; own = true; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    // Plays when its object becomes active.
    public class ParticleSystem : Component
    {
        bool playing;
        public bool isStopped => !playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    // The state's normalizedTime moves by deltaTime times the float "Speed", 1 when unset.
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        string state = "";
        float time;

        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetFloat(string name, float value) => floats[name] = value;

        // Another state starts from 0; the playing one goes on.
        public void Play(string stateName)
        {
            if (stateName == state) return;
            state = stateName;
            time = 0;
        }

        /// <summary>
        /// The stub ignores layerIndex, and normalizedTime counts seconds times Speed, as if every
        /// clip lasted one second; in Unity it counts plays of the state's clip on the given layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { normalizedTime = time };

        internal void Advance(float dt) => time += dt * floats.GetValueOrDefault("Speed", 1);
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        float level = 1;
        public AudioClip clip;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public float spatialBlend, minDistance, maxDistance;
        public bool loop;

        public float volume
        {
            get => level;
            set => level = Math.Clamp(value, 0, 1);
        }

        // Nothing is played.
        public void Play()
        {
        }
    }

    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
        E = 101,
        Mouse0 = 323,
        JoystickButton0 = 330
    }

    // Fed by the host: Host.SetAxis and Host.Press.
    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    }

    public static class Application
    {
        /// <summary>
        /// This only sets Host.quit, and the scripts go on running, whereas Unity closes the built
        /// player.
        /// </summary>
        public static void Quit() => Host.quit = true;
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    // In scaled time.
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForEndOfFrame
    {
    }
}
