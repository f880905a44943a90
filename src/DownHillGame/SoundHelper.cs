/*
 * Exposes five sound clips through static properties that all read from one static instance.
 * Initialize must have run on some instance before any property is read; SoundManager.Initialize
 * calls it, and a later call from another component replaces the instance.
 */
using UnityEngine;

namespace DownHillGame
{
    public class SoundHelper : MonoBehaviour
    {
        private static SoundHelper Instance; // hacky but since its used only for one thing in this game I guess its fine

        public static AudioClip Select
        {
            get { return Instance.select; }
        }

        public static AudioClip Bell
        {
            get { return Instance.bell; }
        }

        public static AudioClip Error
        {
            get { return Instance.error; }
        }

        public static AudioClip Hit
        {
            get { return Instance.hit; }
        }

        public static AudioClip Checkpoint
        {
            get { return Instance.checkpoint; }
        }

        public AudioClip select;
        public AudioClip bell;
        public AudioClip error;
        public AudioClip hit;
        public AudioClip checkpoint;

        public void Initialize()
        {
            Instance = this;
        }
    }
}
