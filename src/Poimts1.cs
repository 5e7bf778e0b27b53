/*
 * Holds the shared static attempts count and draws it beside the score box. Once attempts exceed
 * seven, it loads New Game after waitTime seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Poimts1 : MonoBehaviour {
    public static int currentAttempts = 0;

public float waitTime = 1.0f;
public float offsetY = 11.3f;
public float sizeX = 140;
public float sizeY = 33.4f;

void OnGUI(){
GUIStyle style = GUI.skin.GetStyle("Box");

style.fontSize = 30;
// With equal sizeX, this left edge, (width+sizeX)/2, is exactly where the score box ends.
GUI.Box(new Rect((Screen.width+sizeX)/2,offsetY,sizeX,sizeY),"Attempts: " + currentAttempts);
}
    void Update() {
        if (currentAttempts > 7){
            StartCoroutine(LoadNewGame());
        }

    }
    IEnumerator LoadNewGame(){
      yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene("New Game");
     yield return null;  
    }
}
