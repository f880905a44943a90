/*
 * Drives the pre-run menu: control-scheme toggles, the settings panel, volume and mute, and a
 * horizontal character strip that snaps to a fixed selection frame. Open reloads every character
 * slot, sizes the side padding from the frame, switches to menu music and syncs the audio widgets
 * with the sound manager. On each UpdateElement while mouse button 0 is not held, it finds the
 * slot nearest the frame. When that slot changes, it makes it the player character, or plays the
 * error sound if the slot is locked. It then sets the scroll velocity to pull that slot under the
 * frame.
 */
using System;
using WELTENEX;
using UnityEngine;
using UnityEngine.UI;

namespace DownHillGame
{
    public class DownHillReadyUi : ReadyUi
    {
        public GameObject SettingsPanel;
        public Toggle ToggleLeftRight;
        public Toggle ToggleToggle;
        public GameObject LeftAreaInfo;
        public GameObject RightAreaInfo;
        public GameObject ToggleAreaInfo;
        public CharacterSlot[] CharacterSlots;
        public ScrollRect CharacterScrollRect;
        public RectTransform[] Paddings;

        public RectTransform SelectedFrame;

        public Slider VolumeSlider;
        public Toggle MuteToggle;

        public float ScrollSpeed = 5.0f;

        /// <summary>
        /// Stays -1 until the first UpdateElement picks a slot, so the reset and push in Open
        /// happen only on the first opening.
        /// </summary>
        private int lastSelected = -1;

        public void OnToggleChange()
        {
            LeftAreaInfo.SetActive(ToggleLeftRight.isOn);
            RightAreaInfo.SetActive(ToggleLeftRight.isOn);
            ToggleAreaInfo.SetActive(ToggleToggle.isOn);

            DownHillGame.Instance.SetToggleControls(ToggleToggle.isOn);
        }

        public override void Open()
        {
            base.Open();
            for (int i = 0; i < CharacterSlots.Length; i++)
            {
                CharacterSlots[i].LoadCharacterSlot();
            }

            UpdateSelectionPadding();

            DownHillGame.Instance.SoundManager.PlayMenuMusic();

            if (lastSelected == -1)
            {
                CharacterScrollRect.horizontalNormalizedPosition = 0f;
                // The strip starts at its left end with a leftward push, and UpdateElement then
                // steers it onto the nearest slot.
                CharacterScrollRect.velocity = Vector2.left * 100;
            }

            VolumeSlider.value = DownHillGame.Instance.SoundManager.MasterVolume;
            MuteToggle.isOn = DownHillGame.Instance.SoundManager.IsMuted;
        }

        public override void UpdateElement(float dTime)
        {
            base.UpdateElement(dTime);

            // While the button is held the user is dragging the strip, so neither selection nor
            // snapping runs.
            if (Input.GetMouseButton(0))
            {
                return;
            }

            float selectedScreenPosition = SelectedFrame.position.x;

            // Linear search for the slot whose world x is closest to the frame; distance keeps the
            // signed gap (frame minus slot), which becomes the scroll velocity below.
            int selectedIndex = 0;
            float bestDistance = float.MaxValue;
            float distance = 0f;
            for (int i = 0; i < CharacterSlots.Length; i++)
            {
                float dif = selectedScreenPosition - CharacterSlots[i].transform.position.x;
                float abs = Mathf.Abs(dif);
                if (abs < bestDistance)
                {
                    selectedIndex = i;
                    distance = dif;
                    bestDistance = abs;
                }
            }

            // Acting only on a change means the character is set, or the error sound played, once
            // per newly centred slot rather than every frame.
            if (lastSelected != selectedIndex)
            {
                lastSelected = selectedIndex;
                if (CharacterSlots[selectedIndex].unlocked)
                {
                    DownHillGame.Instance.SetPlayerCharacter(CharacterSlots[selectedIndex].Id);
                }
                else
                {
                    DownHillGame.Instance.SoundManager.PlaySound(SoundHelper.Error);
                }
            }

            // The pull is proportional to the gap: a gap of 40 with ScrollSpeed 5 gives 200. Once
            // the gap is under 0.3% of screen width (about 3.2 px on a 1080 px wide screen), the
            // gain drops to 1.
            float velocity = distance * ScrollSpeed;

            if (bestDistance < Screen.width * 0.003f)
            {
                velocity = distance;
            }

            // Below 0.1 nothing is written, so the scroll rect's own deceleration finishes the
            // motion.
            if (Math.Abs(velocity) > 0.1f)
            {
                CharacterScrollRect.velocity = new Vector2(velocity, 0f);
            }
        }

        public void OnSoundVolumeChanged(float newVolume)
        {
            DownHillGame.Instance.SoundManager.SetMasterVolume(newVolume);
        }

        public void SetMuted(bool muted)
        {
            DownHillGame.Instance.SoundManager.SetMuted(muted);
        }

        public void CloseSettings()
        {
            DownHillGame.Instance.SoundManager.PlaySound(SoundHelper.Select);
            SettingsPanel.SetActive(false);
        }

        public void OpenSettings()
        {
            DownHillGame.Instance.SoundManager.PlaySound(SoundHelper.Select);
            SettingsPanel.SetActive(true);
        }

        private void UpdateSelectionPadding()
        {
            foreach (RectTransform rectTransform in Paddings)
            {
                // Each padding is 1.065 times the frame's left offset wide and 1 high; an offset
                // of 200 gives 213.
                rectTransform.sizeDelta = new Vector2(SelectedFrame.offsetMin.x * 1.065f, 1f);
            }
        }
    }
}
