using UnityEngine;

public class PlayerScript : MonoBehaviour {

    public float jumpForce;
    private Rigidbody2D rb;
    private bool keydown;
    private GameObject game;
    private Game gScript;

	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody2D>();
        keydown = false;
        game = GameObject.FindGameObjectWithTag("Game");
        gScript = game.GetComponent<Game>();
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // keydown blocks another jump until Space is released.
            if (!keydown && gScript.getIsRunning()) // No Birdy flying if the game is stopped
            {
                jump();
                keydown = true;
            } else if (!gScript.getIsRunning()) // If the game is stopped, restart by pressing space
            {
                gScript.restartGame();
            }
        }

        if (Input.GetKeyUp(KeyCode.Space)) // Else sending a lot of events while the key is pressed
        {
            if (keydown)
            {
                keydown = false;
            }
        }

        // Mouse jumps ignore keydown, so each click jumps.
        if (Input.GetMouseButtonDown(0) && gScript.getIsRunning()) // Mouse detection
        {
            jump();
        }
	}

    public void jump()
    {
        // Sets velocity rather than adding force, so every jump has the same height whatever the
        // fall speed.
        rb.velocity = Vector2.up * jumpForce;
    }


}
