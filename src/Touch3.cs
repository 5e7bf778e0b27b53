/*
 * After Touch3p's flag is set, Player contact subtracts coinValue3 from score and AttemptsValue3
 * from attempts, then self-destructs.
 */
using UnityEngine;

public class Touch3 : MonoBehaviour
{

    public int coinValue3 = 3;
    public int AttemptsValue3 = 1;

    void OnTriggerEnter(Collider info)
    {
        if (info.tag == "Player" & Touch3p.Touch == 1)
        {
            Poimts.currentScore -= coinValue3;
            Poimts1.currentAttempts -= AttemptsValue3;
            Destroy(this.gameObject);
        }
    }
}
