using UnityEngine;

public class Background : MonoBehaviour {

    private Material mat;
    private GameObject game;
    private Game gScript;
    public float speed = 0.1F;
    private Vector2 offset = Vector2.zero;

    // Use this for initialization
    void Start () {
        game = GameObject.FindGameObjectWithTag("Game");
        gScript = game.GetComponent<Game>();

        var height = Camera.main.orthographicSize * 2.0F;
        // Width follows the screen aspect ratio, so the quad spans the whole orthographic view on
        // any screen shape.
        var width = height * Screen.width / Screen.height;

        if (gameObject.name == "Background") // Background is different because it has a background image as texture
        {
            transform.localScale = new Vector3(width, height, 0);
        } else
        {
            // Other strips keep full width but take 60/320 of the view height; with
            // orthographicSize 5 that is 10 / 320 * 60 = 1.875 units.
            transform.localScale = new Vector3(width, height / 320F * 60F, 0); // Pipes and ground texture are smaller than background
        }

        mat = GetComponent<Renderer>().material;
        offset = mat.GetTextureOffset("_MainTex");
    }
	
	// Update is called once per frame
	void Update () {
        if (gScript.getIsRunning())
        {
            // Offset grows without bound while running; the texture must wrap for the scrolling to
            // repeat.
            offset.x = offset.x + speed * Time.deltaTime;
            mat.SetTextureOffset("_MainTex", offset);
        }
	}
}
