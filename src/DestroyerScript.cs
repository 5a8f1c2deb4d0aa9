/*
 * Logs a debug message when a 2D physics collision with this object begins.
 */
using UnityEngine;

public class DestroyerScript : MonoBehaviour {



    void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log("Destroy!");
    }


}
