/*
 * Player-tagged trigger contact loads the Game Over scene and destroys this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NewBehaviourScript : MonoBehaviour
{
    void OnTriggerEnter(Collider info) {
        if (info.tag == "Player"){
            SceneManager.LoadScene("Game Over");
            Destroy(this.gameObject);
        }
    }
}
