using UnityEngine;

public class scarf : MonoBehaviour {

    public float speed;
    public float tiling;

    public Material scarfMat;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The offset grows with Time.time, so the texture scrolls continuously; a negative speed
        // reverses the scroll direction.
        scarfMat.SetTextureOffset("_MainTex", new Vector2(0, Time.time * speed * -1));
        // The scale is set every frame, so tiling can be changed in the inspector while the game
        // runs.
        scarfMat.SetTextureScale("_MainTex", new Vector2(1, tiling));
    }
}
