/*
 * Ends the run when a collider tagged Birdy hits this object. Start fetches the Game component
 * from the object tagged Game, and the collision then calls setIsRunning(false).
 */
using UnityEngine;

public class Pipe : MonoBehaviour {

    private GameObject game;
    private Game gScript;

    // Use this for initialization
    void Start () {
        game = GameObject.FindGameObjectWithTag("Game");
        gScript = game.GetComponent<Game>();

    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Birdy")
        {
            gScript.setIsRunning(false);
            Debug.Log("Birdy collided with something");
        }
    }
}
