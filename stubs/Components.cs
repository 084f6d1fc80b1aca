// Stand-in for Unity's built-in components that the scripts touch: Rigidbody2D, Animator,
// ParticleSystem, AudioSource, and the placeholder assets Sprite and AudioClip (no art or sound
// ships). Attributes: SerializeField, HideInInspector, Header.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4
    }

    /// <summary>Moves its transform by its velocity each frame; there is no gravity or collision.</summary>
    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public RigidbodyConstraints2D constraints;
        public Vector2 velocity;

        /// <summary>Only a Dynamic body responds to forces.</summary>
        public void AddForce(Vector2 force)
        {
            if (bodyType == RigidbodyType2D.Dynamic)
                velocity += force * Time.fixedDeltaTime;
        }

        internal override void Tick()
        {
            Vector3 p = transform.localPosition;
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) == 0)
                p.x += velocity.x * Time.deltaTime;
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) == 0)
                p.y += velocity.y * Time.deltaTime;
            transform.localPosition = p;
        }
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var value) && value; }

        /// <summary>Back to the default pose: every parameter is reset.</summary>
        public void Rebind() { parameters.Clear(); }
    }

    /// <summary>Plays when its object turns active, as with Play On Awake.</summary>
    public class ParticleSystem : Component
    {
        [SerializeField] private bool unscaledTime;
        public bool isPlaying { get; private set; }

        public MainModule main { get { return new MainModule(this); } }

        public void Play() { isPlaying = true; }

        /// <summary>Removes the live particles; nothing is drawn here, so there are none to remove.</summary>
        public void Clear() { }

        internal override void Activated() { Play(); }

        public struct MainModule
        {
            private readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public bool useUnscaledTime { get { return system.unscaledTime; } set { system.unscaledTime = value; } }
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
