/*
 * Builds a still scene for the height map scripts: a ground slab with its top at y=0 and three
 * boxes of heights 2, 5 and 8 standing on it. A HeightMapGenerator feeds a RawImage through
 * DisplayGeneratedTexture. A HeightMapRenderer, given a camera 20 units up looking down, feeds
 * another RawImage through DisplayRenderedTexture. All links are made through fields, not by name.
 */
using jalteren.DepthMap;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Boxes of different heights on a ground, a HeightMapGenerator over them and a
    /// HeightMapRenderer whose camera looks straight down, each shown on a RawImage.
    /// </summary>
    public static class DepthMapScene
    {
        public static GameObject Build()
        {
            GameObject root = SceneKit.Root();
            // A centre at y=-0.5 with a height of 1 puts the ground's top face exactly at y=0.
            SceneKit.Obj("Ground", root, new Vector3(0, -0.5f, 0), typeof(BoxCollider)).transform.localScale = new Vector3(10, 1, 10);
            float[] heights = { 2, 5, 8 };
            for (int i = 0; i < heights.Length; i++)
            {
                // Boxes sit at x=-3, 0 and 3. A centre at height/2 with a y scale of height puts
                // each bottom on the ground; Box8, for example, has its centre at 4 and its top at
                // 8.
                GameObject box = SceneKit.Obj("Box" + heights[i], root, new Vector3(-3 + 3 * i, heights[i] / 2, 0), typeof(BoxCollider));
                box.transform.localScale = new Vector3(2, heights[i], 2);
            }
            HeightMapGenerator generator = SceneKit.Add<HeightMapGenerator>("HeightMapGenerator", root);
            DisplayGeneratedTexture generated = SceneKit.Add<DisplayGeneratedTexture>("DisplayGeneratedTexture", root);
            generated.Generator = generator;
            generated.DisplayImage = SceneKit.Ui("GeneratedImage", root).AddComponent<RawImage>();
            GameObject eye = SceneKit.Obj("RenderCamera", root, new Vector3(0, 20, 0), typeof(Camera));
            // A pitch of 90 degrees turns the camera's forward to -y, straight down onto the
            // boxes.
            eye.transform.rotation = Quaternion.Euler(90, 0, 0);
            HeightMapRenderer renderer = SceneKit.Add<HeightMapRenderer>("HeightMapRenderer", root);
            renderer.RenderCamera = eye.GetComponent<Camera>();
            DisplayRenderedTexture rendered = SceneKit.Add<DisplayRenderedTexture>("DisplayRenderedTexture", root);
            rendered.Renderer = renderer;
            rendered.DisplayImage = SceneKit.Ui("RenderedImage", root).AddComponent<RawImage>();
            return root;
        }
    }
}
