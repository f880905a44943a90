/*
 * Base for components that supply a height map as a texture.
 */
using UnityEngine;

namespace jalteren.DepthMap
{
    public abstract class AbstractHeightMapGenerator : MonoBehaviour
    {
        public abstract Texture GetHeightMap();
    }
}
