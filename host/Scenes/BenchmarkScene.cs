using TMPro.Examples;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Two Benchmark03 spawners: TextMeshPro labels (SpawnType 0) and TextMesh labels with a font.
    /// </summary>
    public static class BenchmarkScene
    {
        public static GameObject Build()
        {
            GameObject root = SceneKit.Root();
            SceneKit.Add<Benchmark03>("Benchmark03 TMP", root).SpawnType = 0;
            Benchmark03 mesh = SceneKit.Add<Benchmark03>("Benchmark03 TextMesh", root);
            mesh.SpawnType = 1;
            mesh.TheFont = new Font { name = "Font", material = new Material() };
            return root;
        }
    }
}
