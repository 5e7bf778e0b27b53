/*
 * After Touch1p's flag is set, Player contact subtracts coinValue from score and AttemptsValue
 * from attempts, then self-destructs.
 */
using UnityEngine;

public class Touch : MonoBehaviour
{

    public int coinValue = 1;
    public int AttemptsValue = 1;

    void OnTriggerEnter(Collider info)
    {
        if (info.tag == "Player" & Touch1p.Touch == 1 )
        {
            Poimts.currentScore -= coinValue;
            Poimts1.currentAttempts -= AttemptsValue;
            Destroy(this.gameObject);
        }    
    }
}
