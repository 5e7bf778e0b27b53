/*
 * Player-tagged trigger contact adds coinValue to score and AttemptsValue to attempts, then
 * destroys the pickup.
 */
using UnityEngine;

public class CoinPickup : MonoBehaviour {

    public int coinValue = 1;
    public int AttemptsValue = 1;


    void OnTriggerEnter(Collider info) {
        if (info.tag == "Player") {
            Poimts.currentScore += coinValue;
            Poimts1.currentAttempts += AttemptsValue;
            Destroy(this.gameObject);
        }
    }
}
