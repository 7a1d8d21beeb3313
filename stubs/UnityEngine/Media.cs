// A plain stand-in for the Unity engine: animators, sound, particles and the data of what would be drawn; nothing is rendered or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal readonly string state;

        internal AnimatorStateInfo(string state, float normalizedTime)
        {
            this.state = state;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }

        public bool IsName(string name) => state == name;
    }

    // Every clip lasts 1 s; no controller assets exist, so the scene set-up chains the states that follow each other.
    public class Animator : Behaviour
    {
        readonly Dictionary<int, AnimatorStateInfo> layers = new Dictionary<int, AnimatorStateInfo>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, string> chains = new Dictionary<string, string>();

        public void Chain(string state, string next) => chains[state] = next;

        public void Play(string state)
        {
            if (!GetCurrentAnimatorStateInfo(0).IsName(state))
            {
                Play(state, 0, 0);
            }
        }

        public void Play(string state, int layer, float normalizedTime) => layers[layer] = new AnimatorStateInfo(state, normalizedTime);
        /// <summary>
        /// fixedTime in seconds is stored as a normalized time, which agrees only because every
        /// clip lasts 1 s here; Unity converts by the clip's length.
        /// </summary>
        public void PlayInFixedTime(string state, int layer, float fixedTime) => Play(state, layer, fixedTime);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => layers.TryGetValue(layer, out var info) ? info : default;

        public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0;
        public void SetFloat(string name, float value) => floats[name] = value;

        internal void Advance()
        {
            foreach (var layer in layers.Keys.ToList())
            {
                var info = layers[layer];
                float time = info.normalizedTime + Time.deltaTime;
                layers[layer] = time >= 1 && chains.TryGetValue(info.state, out var next) ? new AnimatorStateInfo(next, 0) : new AnimatorStateInfo(info.state, time);
            }
        }
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1;

        /// <summary>
        /// Stays true after Play until Stop is called, even without loop, because clips here have
        /// no length; in Unity a non-looping clip stops by itself.
        /// </summary>
        public bool isPlaying { get; private set; }

        // What sounded, so a run can see it.
        public List<AudioClip> played { get; } = new List<AudioClip>();

        public void Play()
        {
            isPlaying = true;
            played.Add(clip);
        }

        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot) => played.Add(oneShot);
    }

    public class ParticleSystem : Component
    {
        public float time;
        bool emissionEnabled = true;
        float rateOverTime, rateOverDistance, startLifetime;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public EmissionModule emission => new EmissionModule { system = this };
        public MainModule main => new MainModule { system = this };

        // The modules write through to their system, as Unity's do.
        public struct EmissionModule
        {
            internal ParticleSystem system;

            public bool enabled
            {
                get { return system.emissionEnabled; }
                set { system.emissionEnabled = value; }
            }

            public float rateOverTime
            {
                get { return system.rateOverTime; }
                set { system.rateOverTime = value; }
            }

            public float rateOverDistance
            {
                get { return system.rateOverDistance; }
                set { system.rateOverDistance = value; }
            }
        }

        public struct MainModule
        {
            internal ParticleSystem system;

            public float startLifetime
            {
                get { return system.startLifetime; }
                set { system.startLifetime = value; }
            }
        }
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain shared field; Unity's renderer.material getter instead makes and returns a copy
        /// for that renderer.
        /// </summary>
        public Material material = new Material();
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class CharacterController : Component
    {
    }
}
