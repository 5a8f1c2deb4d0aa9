using UnityEngine;
using System.Collections;

public class Pipes : MonoBehaviour {

    private GameObject game;
    private Game gScript;

    public float speed = 5F;
    private Vector3 end = Vector3.zero;

    // Use this for initialization
    void Start () {
        game = GameObject.FindGameObjectWithTag("Game");
        gScript = game.GetComponent<Game>();

        end.x = -10F;
        end.y = transform.position.y;
        end.z = transform.position.z;

        startMoving();
    }

    public void startMoving()
    {
        StartCoroutine(MoveOverSeconds(end, speed));
    }

    public IEnumerator MoveOverSeconds(Vector3 pEnd, float pSpeed)
    {
        // Move the pipe until it is completely left
        while (transform.position != end && gScript.getIsRunning())
        {
            // Uses the speed field, not pParameters; end x is -10, so a pipe from x 10.6 at speed
            // 5 needs about 4.1 seconds.
            transform.position = Vector3.MoveTowards(transform.position, end, speed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
    }

    void OnTriggerEnter2D(Collider2D collider) // Collider makes the pipe "go through" Birdy, not like rigidbody
    {
        if (collider.gameObject.tag != "Birdy")
        {
            Debug.Log("Collided");
            Destroy(gameObject); // Is already the left end, so delete it
        }
        else
        {
            gScript.increaseScore();
        }
    }


}
