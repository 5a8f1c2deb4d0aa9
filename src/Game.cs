/*
 * Holds the running flag and score that other scripts read and change. Calling setIsRunning(false)
 * ends the run: the score is compared with the saved highscore, both are shown on the restart
 * panel, and the live score is cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Game : MonoBehaviour {

    private bool isRunning;
    private int score;
    private int highscore;
    public Text scoretxt;
    public GameObject restartPanel;
    public Text scoretxt2;
    public Text highscoretxt;

    // Use this for initialization
    void Start () {
        isRunning = true;
        score = 0;
    }
	
    public bool getIsRunning()
    {
        return isRunning;
    }

    public void setIsRunning(bool pRunning)
    {
        isRunning = pRunning;

        if (!isRunning)
        {
            stopGame();
        }
    }

    public int getScore()
    {
        return score;
    }

    public void increaseScore()
    {
        score += 1;
        scoretxt.text = score + "";
    }

    public int getHighscore()
    {
        return highscore;
    }

    private void stopGame()
    {
        // GetInt returns 0 when no highscore has been saved, so the first finished run scoring at
        // least one point becomes the highscore.
        highscore = PlayerPrefs.GetInt("Highscore");

        if (score > highscore)
        {
            highscore = score;
            PlayerPrefs.SetInt("Highscore", highscore); // Storage
        }

        scoretxt2.text = score + "";
        highscoretxt.text = highscore + "";
        restartPanel.SetActive(true);
        scoretxt.text = "";
    }

    public void restartGame()
    {
        // Reloading scene 0 rebuilds its objects, so Start sets isRunning back to true and score
        // to zero.
        SceneManager.LoadScene(0); // Reload the scene
    }

    public void quitGame()
    {
        Application.Quit();
    }
}
