/*
 * Shows one character in the character picker. On load it decides whether the character is
 * unlocked from a stored preference, draws a snapshot of the character into its image, and shows
 * the video button only while the character is locked. Finishing the video stores the unlock,
 * marks the slot unlocked and makes it the player's character.
 */
using WELTENEX;
using UnityEngine;
using UnityEngine.UI;

namespace DownHillGame
{
    public class CharacterSlot : MonoBehaviour
    {
        public VideoButton VideoButton;
        public RawImage Image;

        public string Id = string.Empty;
        public bool unlocked;
        public bool selected;

        public void LoadCharacterSlot()
        {
            VideoButton.Initialize();
            // A slot already marked unlocked in the inspector stays unlocked, and the preference
            // lookup can only add to that.
            unlocked = unlocked || !string.IsNullOrEmpty(AppBinder.Prefs.GetString(Id)); // if it is not null, its unlocked

            if (DownHillGame.Instance != null)
            {
                // Without a running game instance the image keeps whatever texture it already had.
                Image.texture = DownHillGame.Instance.CharacterRenderer.CreateSnapshot(null, Id);
            }

            UpdateSlot();
        }

        private void UpdateSlot()
        {
            VideoButton.gameObject.SetActive(!unlocked);
        }

        public void VideoCompleted()
        {
            AppBinder.Prefs.Set(Id, "true");
            unlocked = true;
            DownHillGame.Instance.SetPlayerCharacter(Id);
            UpdateSlot();
        }

        public void ActivateCharacter()
        {
            // Locked slots never become selected.
            if (!unlocked)
            {
                return;
            }

            selected = true;
        }

        public void DeactivateCharacter()
        {
            selected = false;
        }
    }
}
