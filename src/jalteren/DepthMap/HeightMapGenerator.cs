using System;
using UnityEngine;

namespace jalteren.DepthMap
{
    /// <summary>
    /// Samples the heights of the scene under a square area centred on this transform into a grey Texture2D.
    /// </summary>
    [ExecuteInEditMode]
    public class HeightMapGenerator : AbstractHeightMapGenerator
    {
        public float Size = 10f;
        public int Resolution = 64;
        public float MaxHeight = 10f;

        public Texture2D HeightTexture { get; private set; }
        public event Action<Texture2D> NewTextureCreated;

        public override Texture GetHeightMap()
        {
            return HeightTexture;
        }

        void Update()
        {
            // A new texture whenever the resolution changes, so also on the first update.
            if (HeightTexture == null || HeightTexture.width != Resolution)
            {
                HeightTexture = new Texture2D(Resolution, Resolution);
                if (NewTextureCreated != null)
                {
                    NewTextureCreated(HeightTexture);
                }
            }

            Vector3 centre = transform.position;
            float step = Size / Resolution;
            for (int y = 0; y < Resolution; y++)
            {
                for (int x = 0; x < Resolution; x++)
                {
                    // One ray straight down per pixel, from MaxHeight above the transform down to its height.
                    Vector3 origin = new Vector3(centre.x - Size / 2 + (x + 0.5f) * step, centre.y + MaxHeight, centre.z - Size / 2 + (y + 0.5f) * step);
                    Color color = Color.black;
                    RaycastHit hit;
                    if (Physics.Raycast(new Ray(origin, Vector3.down), out hit, MaxHeight))
                    {
                        float grey = (hit.point.y - centre.y) / MaxHeight;
                        color = new Color(grey, grey, grey, 1f);
                    }
                    HeightTexture.SetPixel(x, y, color);
                }
            }
            HeightTexture.Apply();
        }
    }
}
