using UnityEngine;

/// <summary>
/// Arms the matching trap by setting a shared static flag once the player passes here.
/// </summary>
public class Touch1p : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Clears the flag on scene start, since a static keeps its value across loads.
        Touch = 0;
    }
    public static int Touch = 0;

    void OnTriggerEnter(Collider info){
        if (info.tag == "Player"){
            Touch = 1;
        }
    }
}
