// Stand-in for the game engine's devices and renderer (namespace UnityEngine): sound, particles,
// lights, materials, cameras, fog, text meshes, gizmos, the console and the animator. Nothing is
// drawn or heard: each keeps what it was asked, so that it can be read.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// In this stub, isPlaying turns true on Play and never turns false again. In Unity it goes
        /// back to false when the clip ends or Stop is called.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        public float duration = 5f;
        float playedAt = float.NegativeInfinity;

        public bool isPlaying => Time.time < playedAt + duration;

        public void Play() => playedAt = Time.time;
    }

    public class Light : Behaviour { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        internal Material() { }

        public Material(Material source)
        {
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
        }

        public void SetColor(string name, Color value) => colors[name] = value;

        public Color GetColor(string name) => colors.TryGetValue(name, out Color value) ? value : default;

        public void SetFloat(string name, float value) => floats[name] = value;

        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0f;
    }

    public class Renderer : Component
    {
        [SerializeField] Material m_Material;
        bool ownMaterial;

        /// <summary>The first read makes this renderer's own copy of its material.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial) m_Material = m_Material is null ? new Material() : new Material(m_Material);
                ownMaterial = true;
                return m_Material;
            }
            set
            {
                m_Material = value;
                ownMaterial = true;
            }
        }
    }

    public enum DepthTextureMode { None, Depth }

    public class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode;

        /// <summary>
        /// In this stub, main is the first live camera, whatever its tag. Unity takes the first
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => SceneRunner.Live<Camera>().FirstOrDefault();
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; }

        public static float fogDensity { get; set; }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public static class Gizmos
    {
        /// <summary>What was asked to be drawn: a sphere's centre and radius, or a line's ends.</summary>
        public static readonly List<(string shape, Color color, Vector3 from, Vector3 to, float radius)> drawn = new List<(string, Color, Vector3, Vector3, float)>();

        public static Color color { get; set; }

        public static void DrawSphere(Vector3 center, float radius) => drawn.Add(("sphere", color, center, center, radius));

        public static void DrawLine(Vector3 from, Vector3 to) => drawn.Add(("line", color, from, to, 0f));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>
    /// Float parameters, and states entered by a trigger of their name; each animator runs its own
    /// copies of a state's behaviours.
    /// </summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, StateMachineBehaviour[]> states = new Dictionary<string, StateMachineBehaviour[]>();
        [SerializeField] Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, StateMachineBehaviour[]> running = new Dictionary<string, StateMachineBehaviour[]>();
        StateMachineBehaviour[] current;
        int enteredFrame;

        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0f;

        public void SetFloat(string name, float value) => floats[name] = value;

        public void SetTrigger(string name)
        {
            // In this stub, a trigger enters the state with the same name and is ignored if no
            // such state exists. In Unity a trigger is a parameter that transitions consume, not
            // the name of a state.
            if (!states.TryGetValue(name, out StateMachineBehaviour[] behaviours)) return;
            if (!running.TryGetValue(name, out current))
                running[name] = current = behaviours.Select(b => (StateMachineBehaviour)b.CloneRaw()).ToArray();
            enteredFrame = Time.frameCount;
            foreach (StateMachineBehaviour behaviour in current) behaviour.OnStateEnter(this, default, 0);
        }

        void Update()
        {
            if (current == null || Time.frameCount <= enteredFrame) return;
            foreach (StateMachineBehaviour behaviour in current) behaviour.OnStateUpdate(this, default, 0);
        }
    }
}
