/*
 * Holds button handlers that load the main menu, battle royale or how-to-play scene asynchronously
 * by name, or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScenes : MonoBehaviour
{
    public void LoadMenu()
    {
        SceneManager.LoadSceneAsync("MainMenu");
    }

    public void LoadBR()
    {
        SceneManager.LoadSceneAsync("BattleRoyale");
    }
    

    public void ExitGame()
    {
        Application.Quit();
    }

    public void LoadHowToPlay()
    {
        SceneManager.LoadSceneAsync("HowToPlay");
    }
}
