// Stand-in for the Unity engine (UnityEngine.Animator, ParticleSystem, AudioSource, AudioClip): they keep the values
// the scripts set; nothing is animated, emitted or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keeps the parameters set on it (a trigger reads as a bool that is true once set).</summary>
    public class Animator : Behaviour
    {
        [System.NonSerialized] Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetInteger(string name, int value) { values[name] = value; }
        public void SetTrigger(string name) { values[name] = true; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public float GetFloat(string name) { return Get<float>(name); }
        public int GetInteger(string name) { return Get<int>(name); }

        T Get<T>(string name)
        {
            return values.TryGetValue(name, out object v) && v is T t ? t : default(T);
        }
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
        float vol = 1f;
        public bool mute;
        public float pitch = 1f;
        public AudioClip clip;
        [System.NonSerialized] bool playing;

        /// <summary>Kept within 0..1.</summary>
        public float volume
        {
            get { return vol; }
            set { vol = Mathf.Clamp01(value); }
        }

        public bool isPlaying => playing;

        /// <summary>Prints the clip it plays, as a sound the player would hear.</summary>
        public void Play()
        {
            playing = true;
            Debug.Log("AudioSource " + name + " plays " + (clip != null ? clip.name : "nothing") + (mute ? " (muted)" : ""));
        }
        public void Stop() { playing = false; }
    }

    public class AudioClip : Object
    {
    }
}
