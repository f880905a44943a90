/*
 * Owns the game's audio sources. It crossfades between the menu and game music groups, plays
 * one-shot effects on a single source, and stores master volume and mute in preferences.
 * PlayMenuMusic or PlayGameMusic chooses which group fades out and which fades in. Update then
 * moves each volume by TransitionSpeed per frame until the old group is silent and the new one
 * reaches MasterVolume. Initialize registers the sound helper and restores the stored volume and
 * mute settings.
 */
using WELTENEX;
using UnityEngine;

namespace DownHillGame
{
    public class SoundManager : MonoBehaviour
    {
        public SoundHelper Helper;
        public AudioSource[] MenuMusicSource;
        public AudioSource[] GameMusicSource;

        public AudioSource SoundSource;

        public AudioSource BikeSource;

        public AudioSource MutateGameMusicSource;

        public bool IsMuted;
        private bool initialized;

        private AudioSource[] from;
        private AudioSource[] to;
        private bool transitioning;
        public float TransitionSpeed = 0.05f;
        public float MasterVolume = 1f;

        private void Update()
        {
            if (!transitioning)
            {
                return;
            }

            transitioning = false;
            // Fading continues on later frames while any outgoing source is still above zero; at
            // 0.05 per frame a source at 1 is silent after 20 frames.
            for (int i = 0; i < from.Length; i++)
            {
                from[i].volume -= TransitionSpeed;
                if (from[i].volume > 0f)
                {
                    transitioning = true;
                }
            }

            for (int i = 0; i < to.Length; i++)
            {
                // Capped at MasterVolume so a fade-in never goes past the user's volume setting.
                to[i].volume = Mathf.Min(MasterVolume, to[i].volume + TransitionSpeed);
                if (to[i].volume < MasterVolume)
                {
                    transitioning = true;
                }
            }
        }

        public void Initialize()
        {
            Helper.Initialize();
            // Both setters return early until this flag is set, so it is set before they apply the
            // stored preferences.
            initialized = true;
            // Volume is stored in thousandths: 0.75 is saved as 750 and read back as 0.75, and the
            // int cast on save drops anything finer.
            MasterVolume = AppBinder.Prefs.GetInt("masterVolume") * .001f;
            SetMasterVolume(MasterVolume);
            
            IsMuted = AppBinder.Prefs.GetInt("isMuted") == 1;
            SetMuted(IsMuted);
        }

        public void PlayMenuMusic()
        {
            from = GameMusicSource;
            to = MenuMusicSource;
            transitioning = true;
        }

        public void PlayGameMusic()
        {
            to = GameMusicSource;
            from = MenuMusicSource;
            transitioning = true;
        }

        public void SetGameMusicPitch(float pitch)
        {
            MutateGameMusicSource.pitch = pitch;
        }

        public void SetPlayerMoving(bool moving)
        {
            BikeSource.mute = !moving;
        }

        public void PlaySound(AudioClip clip)
        {
            // Swapping the clip and calling Play restarts the single effect source, so a new
            // effect cuts off the one before.
            SoundSource.clip = clip;
            SoundSource.Play();
        }

        public void SetMasterVolume(float newVolume)
        {
            if (!initialized)
            {
                return;
            }

            MasterVolume = newVolume;
            AppBinder.Prefs.Set("masterVolume", (int) (MasterVolume * 1000));

            // Only the incoming group is set directly; an outgoing group keeps fading from where
            // it is.
            for (int i = 0; i < to.Length; i++)
            {
                to[i].volume = MasterVolume;
            }

            SoundSource.volume = MasterVolume;
        }

        public void SetMuted(bool isMuted)
        {
            if (!initialized)
            {
                return;
            }

            IsMuted = isMuted;
            AppBinder.Prefs.Set("isMuted", isMuted ? 1 : 0);

            // BikeSource is not muted here; SetPlayerMoving controls it separately.
            for (int i = 0; i < GameMusicSource.Length; i++)
            {
                GameMusicSource[i].mute = isMuted;
            }

            for (int i = 0; i < MenuMusicSource.Length; i++)
            {
                MenuMusicSource[i].mute = isMuted;
            }

            SoundSource.mute = isMuted;
        }
    }
}
