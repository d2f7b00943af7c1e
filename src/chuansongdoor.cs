/*
 * Each frame, if START.isteach or cannonteach.isteach is true, activates door, moves player onto
 * it, then clears both flags.
 */
using UnityEngine;

public class chuansongdoor : MonoBehaviour
{
    public GameObject player;
    public GameObject door;
    void csdoor()
    {
        if(START.isteach ||cannonteach.isteach)
        {
            door.SetActive(true);
            player.transform.position = door.transform.position;
            START.isteach = false;
            cannonteach.isteach = false;
        }
    }


    void Update()
    {
        csdoor();
    }
}
