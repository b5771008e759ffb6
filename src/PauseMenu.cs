/*
 * Toggles the pause menu with the Cancel button. Time scale is set to 0 while paused and 1
 * otherwise, every frame, until GameOver stops this so the end screens' frozen time stays.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    bool isPaused;
    public GameObject pauseMenu;

    bool canPause = true;
    // Update is called once per frame
    void Update()
    {
       if (canPause)
        {
            InputDetection();
            DrawMenu();
        }
    }

    public void GameOver()
    {
        canPause = false;
    }
    void InputDetection()
    {
        if(Input.GetButtonDown("Cancel"))
        {
            
            isPaused = !isPaused;
        }
    }

    void DrawMenu()
    {

        if (isPaused)
        {

            Time.timeScale = 0;
            pauseMenu.SetActive(true);
        }
        else
        {
            // Because this runs every frame while pausing is allowed, any other change to
            // timeScale is overwritten here.
            Time.timeScale = 1;
            pauseMenu.SetActive(false);
        }
    }

    

    
}
