/*
 * Loads the saved high score. If the current score beats it, Start shows the new-high indicator
 * for waitTime seconds and adopts that score, and Update then displays and saves it every frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HighScore : MonoBehaviour {

    public static int highscore;
    
    public GameObject newhigh;
    public Text highscoreText;
  
    public float waitTime = 3.0f;
    // Use this for initialization
    void Start() {
        highscore = PlayerPrefs.GetInt("highScore", 0);
        if (Poimts.currentScore > highscore){
             StartCoroutine(ShowNewHigh());
            highscore = Poimts.currentScore;
            
        }

    }
    IEnumerator ShowNewHigh(){
        
            newhigh.SetActive(true);
            yield return new WaitForSeconds(waitTime);
            newhigh.SetActive(false);
            yield return null;
        
        

    }
    // Update is called once per frame
    void Update()    {
        highscoreText.text = "High Score:" + highscore;
        // Saving every frame keeps PlayerPrefs equal to the shown value, including one just raised
        // in Start.
        PlayerPrefs.SetInt("highScore", highscore);

    }
}
