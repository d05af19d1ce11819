// Stand-in for Unity's rendering, audio and animation components. Nothing is drawn or heard here:
// each keeps the state it is given so that it can be read back. Written for this project.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
        Dictionary<string, float> m_floats = new Dictionary<string, float>();

        public Material(string name)
        {
            this.name = name;
        }

        public void SetColor(string property, Color color) { m_colors[property] = color; }
        public Color GetColor(string property) { return m_colors.TryGetValue(property, out Color c) ? c : Color.clear; }
        public void SetFloat(string property, float value) { m_floats[property] = value; }
        public float GetFloat(string property) { return m_floats.TryGetValue(property, out float f) ? f : 0f; }

        internal override Object CopyAsset()
        {
            var copy = (Material)base.CopyAsset();
            copy.m_colors = new Dictionary<string, Color>(m_colors);
            copy.m_floats = new Dictionary<string, float>(m_floats);
            return copy;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] Material m_material;
        bool m_ownMaterial;

        /// <summary>
        /// The first read gives this renderer its own copy of the shared material.
        /// </summary>
        public Material material
        {
            get
            {
                if (!m_ownMaterial && m_material != null)
                {
                    m_material = Instantiate(m_material);
                    m_material.name = m_material.name.Replace("(Clone)", " (Instance)");
                }
                m_ownMaterial = true;
                return m_material;
            }
            set
            {
                m_material = value;
                m_ownMaterial = true;
            }
        }

        public Material sharedMaterial { get { return m_material; } set { m_material = value; m_ownMaterial = false; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
        [SerializeField] string m_lastTrigger;

        public void SetBool(string parameter, bool value) { m_bools[parameter] = value; }
        public bool GetBool(string parameter) { return m_bools.TryGetValue(parameter, out bool b) && b; }
        /// <summary>
        /// Only the last trigger name is kept. No controller runs in this stub, so unlike Unity's
        /// Animator, nothing consumes the trigger or moves between states.
        /// </summary>
        public void SetTrigger(string parameter) { m_lastTrigger = parameter; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        bool m_paused;

        /// <summary>
        /// Stays true after Play until Stop or Pause, because no clip ever runs out in this stub.
        /// Unity's turns false once a non-looping clip has finished.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; m_paused = false; }
        public void Stop() { isPlaying = false; m_paused = false; }
        public void Pause() { m_paused = isPlaying; isPlaying = false; }
        public void UnPause() { isPlaying |= m_paused; m_paused = false; }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Stays true until Stop is called. Unity's turns false once a non-looping system has
        /// finished emitting and its particles have died.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public enum DepthTextureMode
    {
        None, Depth
    }

    public class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode;

        /// <summary>
        /// The first enabled camera.
        /// </summary>
        public static Camera main
        {
            get
            {
                // Any live camera counts in this stub. Unity's Camera.main returns only an enabled
                // camera tagged MainCamera.
                foreach (Behaviour b in Engine.behaviours) if (b is Camera c && c.live) return c;
                return null;
            }
        }
    }

    /// <summary>
    /// Editor drawing: nothing is drawn here.
    /// </summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public AudioMixerSnapshot currentSnapshot;
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer;

        /// <summary>
        /// The snapshot becomes its mixer's current one; there is no sound to blend here.
        /// </summary>
        public void TransitionTo(float timeToReach)
        {
            audioMixer.currentSnapshot = this;
        }
    }
}
