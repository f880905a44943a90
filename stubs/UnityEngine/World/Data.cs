// Stand-in for the Unity engine (UnityEngine.Animator, ParticleSystem, AudioSource, AudioClip): they keep the values
// the scripts set; nothing is animated, emitted or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keeps the parameters set on it (a trigger as a bool that is true once set).</summary>
    public class Animator : Behaviour
    {
        [System.NonSerialized] Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetInteger(string name, int value) { values[name] = value; }
        public void SetTrigger(string name) { values[name] = true; }
    }

    public class ParticleSystem : Component
    {
        float rateMultiplier = 1f;

        public EmissionModule emission => new EmissionModule(this);

        /// <summary>A view on the system, as in Unity: setting through a copy changes the system.</summary>
        public struct EmissionModule
        {
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float rateOverTimeMultiplier
            {
                get { return system.rateMultiplier; }
                set { system.rateMultiplier = value; }
            }
        }
    }

    public class AudioSource : Behaviour
    {
        float _volume = 1f;
        public bool mute;
        public float pitch = 1f;
        public AudioClip clip;

        /// <summary>Kept within 0..1.</summary>
        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        /// <summary>Prints the clip it plays, as a sound the player would hear.</summary>
        public void Play()
        {
            Debug.Log("AudioSource " + name + " plays " + (clip != null ? clip.name : "nothing") + (mute ? " (muted)" : ""));
        }
    }

    public class AudioClip : Object
    {
    }
}
