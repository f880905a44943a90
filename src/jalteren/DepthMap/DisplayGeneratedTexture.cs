/*
 * Shows a height-map generator's texture in a UI RawImage, in edit mode as well as play mode.
 * Start shows the current texture and subscribes so each newly created texture replaces it;
 * OnDestroy removes that subscription.
 */
using UnityEngine;
using UnityEngine.UI;

namespace jalteren.DepthMap
{
    [ExecuteInEditMode]
    public class DisplayGeneratedTexture : MonoBehaviour
    {
        public HeightMapGenerator Generator;
        public RawImage DisplayImage;
        public bool ExecuteInEditor = true;

        // Use this for initialization
        void Start()
        {
            DisplayImage.texture = Generator.HeightTexture;
            Generator.NewTextureCreated += GeneratorOnNewTextureCreated;
        }

        private void OnDestroy()
        {
            // Unsubscribing stops the generator from calling into this component after it is
            // destroyed.
            Generator.NewTextureCreated -= GeneratorOnNewTextureCreated;
        }

        private void GeneratorOnNewTextureCreated(Texture2D texture2D)
        {
            DisplayImage.texture = texture2D;
        }
    }
}
