/*
 * Shows a height-map renderer's render texture in a UI RawImage, in edit mode as well as play
 * mode. Start shows the current texture and subscribes so each new render texture replaces it;
 * OnDestroy removes that subscription.
 */
using UnityEngine;
using UnityEngine.UI;

namespace jalteren.DepthMap
{
    [ExecuteInEditMode]
    public class DisplayRenderedTexture : MonoBehaviour
    {
        public HeightMapRenderer Renderer;
        public RawImage DisplayImage;
        public bool ExecuteInEditor = true;

        // Use this for initialization
        void Start()
        {
            DisplayImage.texture = Renderer.HeightTexture;
            Renderer.NewTextureCreated += RendererOnNewTextureCreated;
        }

        private void OnDestroy()
        {
            // Unsubscribing stops the renderer from calling into this component after it is
            // destroyed.
            Renderer.NewTextureCreated -= RendererOnNewTextureCreated;
        }

        private void RendererOnNewTextureCreated(RenderTexture renderTexture)
        {
            DisplayImage.texture = renderTexture;
        }
    }
}
