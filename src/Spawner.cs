using UnityEngine;
using System.Collections;

public class Spawner : MonoBehaviour {

    public GameObject pipe;
    public GameObject game;
    private Game gScript;
    private float height;
    private float timeDelay; // Interval of the creation of pipes. With every created pipe the interval gets a little shorter

    // Use this for initialization
    void Start () {
        gScript = game.GetComponent<Game>();
        timeDelay = 2F;
        StartCoroutine(Waiting(timeDelay));

        
	}

    private void initializePipes()
    {
        // Drops 0.01 s per pipe from 2 s until it reaches 1 s, after about 100 pipes.
        if (timeDelay > 1F)
        {
            timeDelay -= 0.01F;
        }

        // Gap height is picked between -1 and 3 world units for each pipe.
        height = Random.Range(-1F, 3F);

        Vector3 posi = new Vector3(10.6F, height, -1F);

        Instantiate(pipe, posi, Quaternion.identity); // Creation of the instance
        // Each spawn schedules the next, so the chain ends for good once the game stops.
        StartCoroutine(Waiting(timeDelay));
    }

    public IEnumerator Waiting(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        if (gScript.getIsRunning())
        {
            initializePipes();
        }
        
    }


}
