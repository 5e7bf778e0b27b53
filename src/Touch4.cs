/*
 * After Touch4p's flag is set, Player contact subtracts coinValue4 from score and AttemptsValue4
 * from attempts, then self-destructs.
 */
using UnityEngine;

public class Touch4 : MonoBehaviour
{

    public int coinValue4 = 4;
    public int AttemptsValue4 = 1;

    void OnTriggerEnter(Collider info)
    {
        if (info.tag == "Player" & Touch4p.Touch == 1)
        {
            Poimts.currentScore -= coinValue4;
            Poimts1.currentAttempts -= AttemptsValue4;
            Destroy(this.gameObject);
        }
    }
}
