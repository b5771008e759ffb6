/*
 * Shows the game-over or win screen, stops the pause menu from acting and freezes time.
 */
using UnityEngine;
using UnityEngine.UI;

public class Death_Win : MonoBehaviour
{
    public GameObject gameOverScreen, winScreen;
    
    public void Died()
    {
        if(gameOverScreen != null)
        {
            gameOverScreen.SetActive(true);

            GameObject[] playerCount = GameObject.FindGameObjectsWithTag("Car");
            Text rank = gameOverScreen.transform.Find("Rank").GetComponent<Text>();

            // Rank is the number of "Car"-tagged objects still in the scene, the player included,
            // so dying with two cars left shows #2.
            rank.text = "#" + playerCount.Length;
            GameObject.Find("GameManager").GetComponent<PauseMenu>().GameOver();
            Time.timeScale = 0;
        }
    }

    public void Won()
    {
        if (winScreen != null)
        {
            winScreen.SetActive(true);
            GameObject.Find("GameManager").GetComponent<PauseMenu>().GameOver();
            Time.timeScale = 0;
        }
    }
}
