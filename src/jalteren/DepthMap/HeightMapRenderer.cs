using System;
using UnityEngine;

namespace jalteren.DepthMap
{
    /// <summary>
    /// Renders the height map with a camera that looks down at the area into a RenderTexture.
    /// </summary>
    [ExecuteInEditMode]
    public class HeightMapRenderer : AbstractHeightMapGenerator
    {
        // Set up in the scene to look straight down at the area.
        public Camera RenderCamera;
        public int Resolution = 256;

        public RenderTexture HeightTexture { get; private set; }
        public event Action<RenderTexture> NewTextureCreated;

        public override Texture GetHeightMap()
        {
            return HeightTexture;
        }

        void Update()
        {
            // A new texture whenever the resolution changes, so also on the first update.
            if (HeightTexture == null || HeightTexture.width != Resolution)
            {
                HeightTexture = new RenderTexture(Resolution, Resolution, 16);
                RenderCamera.targetTexture = HeightTexture;
                if (NewTextureCreated != null)
                {
                    NewTextureCreated(HeightTexture);
                }
            }

            RenderCamera.Render();
        }
    }
}
