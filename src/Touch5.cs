/*
 * After Touch5p's flag is set, Player contact subtracts coinValue5 from score and AttemptsValue5
 * from attempts, then self-destructs.
 */
using UnityEngine;

public class Touch5 : MonoBehaviour
{

    public int coinValue5 = 5;
    public int AttemptsValue5 = 1;

    void OnTriggerEnter(Collider info)
    {
        if (info.tag == "Player" & Touch5p.Touch == 1)
        {
            Poimts.currentScore -= coinValue5;
            Poimts1.currentAttempts -= AttemptsValue5;
            Destroy(this.gameObject);
        }
    }
}
