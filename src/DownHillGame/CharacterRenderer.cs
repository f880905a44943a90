/*
 * Renders the player, dressed in a given character skin, through a dedicated camera into a render
 * texture for use as a snapshot image.
 */
using UnityEngine;

namespace DownHillGame
{
    public class CharacterRenderer : MonoBehaviour
    {
        public Player player;
        public Animator animator;
        public Camera cam;

        public int rtWidth = 512;
        public int rtHeight = 512;

        // Update is called once per frame
        void Update()
        {

        }

        public void SetActive()
        {

        }

        public Texture CreateSnapshot(RenderTexture rt, string id)
        {
            // A null target gets a new rtWidth by rtHeight texture with a 16-bit depth buffer; the
            // camera stays targeted at it after the call.
            if (rt == null)
            {
                rt = new RenderTexture(rtWidth, rtHeight, 16);
            }

            cam.targetTexture = rt;
            player.SetPlayerCharacter(id);
            cam.Render();
            return rt;
        }
    }
}
