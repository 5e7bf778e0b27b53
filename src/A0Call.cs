/*
 * Resets the shared static attempts and score counters to zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class A0Call : MonoBehaviour {

    public void Start1(){
    	Poimts1.currentAttempts = 0;

        Poimts.currentScore = 0;
    }
	
}
