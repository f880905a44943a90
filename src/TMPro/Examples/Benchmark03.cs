/*
 * Spawns NumberOfNPC yellow "@" labels, all at the origin, to compare text renderers. A SpawnType
 * of 0 builds TextMeshPro objects, and any other value builds legacy TextMesh objects that use
 * TheFont. Both kinds share font size 96 and centered alignment.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {

        public int SpawnType;
        public int NumberOfNPC = 12;


        public Font TheFont;


        private void Awake()
        {


        }

        // Use this for initialization
        void Start()
        {
            
            // Each label is a new GameObject at the same point, so all of them overlap.
            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0)
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMeshPro text = go.AddComponent<TextMeshPro>();

                    text.alignment = TextAlignmentOptions.Center;
                    text.fontSize = 96;
                    text.text = "@";
                    text.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMesh text = go.AddComponent<TextMesh>();
                    // The legacy mesh draws with its renderer's material, so the font's material
                    // is assigned there as well. TheFont must be set when SpawnType is not 0.
                    text.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    
                    text.font = TheFont;
                    // MiddleCenter matches the centered alignment of the TextMeshPro branch.
                    text.anchor = TextAnchor.MiddleCenter;
                    text.fontSize = 96;
                    text.color = new Color32(255, 255, 0, 255);
                    
                    text.text = "@";
                }

            }
        }


    }
}
