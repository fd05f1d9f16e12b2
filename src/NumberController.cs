using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the shared score and reloads the scene when the game ends.
/// </summary>
public class NumberController : MonoBehaviour
{
    //gameobject for the scorecard
    public Text ScoreText;

    //store static global score to ref everywhere
    public static int ScoreValue;

    /// <summary>
    /// Keeps EndGame from reloading more than once if it is called again before the reload.
    /// </summary>
    private bool gameHasEnded;

    // Start is called before the first frame update
    void Start()
    {
        //set the scorevalue to 0
        ScoreValue = 0;
        
    }

    // Update is called once per frame
    void Update()
    {
        //text gameobject score = string of actual score
        ScoreText.text = ScoreValue.ToString();
    }

    public void EndGame(){
        if (gameHasEnded == false){
            gameHasEnded = true;
            Debug.Log("End Game");
            Restart();
        }
    }

    void Restart(){
        SceneManager.LoadScene("_Scenes/GameScene");
    }
}
