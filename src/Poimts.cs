/*
 * Holds the shared static score and draws it in a box centered near the top of the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class Poimts : MonoBehaviour {
    public static int currentScore = 0;

public float offsetY = 11.3f;
public float sizeX = 140;
public float sizeY = 33.4f;

void OnGUI(){
GUIStyle style = GUI.skin.GetStyle("Box");

style.fontSize = 30;
GUI.Box(new Rect((Screen.width-sizeX)/2,offsetY,sizeX,sizeY),"Points: " + currentScore);
}

}
