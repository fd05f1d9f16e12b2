/*
 * Menu button handlers that load the game scene by path or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void PlayGame(){
        SceneManager.LoadScene("_Scenes/GameScene");
    }

    public void QuitGame(){
        Application.Quit();
    }
}
