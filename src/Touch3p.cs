using UnityEngine;

/// <summary>
/// Arms Touch3 when the player enters; reset on each scene start.
/// </summary>
public class Touch3p : MonoBehaviour
{


  
    // Start is called before the first frame update
    void Start()
    {
        Touch = 0;
    }
    public static int Touch = 0;

    void OnTriggerEnter(Collider info)
    {
        if (info.tag == "Player")
        {
            Touch = 1;
        }
    }
}
