/*
 * Each frame, looks up objects tagged "bald" and "cucumber" and sets the matching static flag when
 * one exists.
 */
using Photon.Pun;
using UnityEngine;

public class checkidentical : MonoBehaviourPunCallbacks
{
    GameObject bald;
    GameObject cucumber;
    public static bool isbald;
    public static bool iscucumber;

    // Update is called once per frame
    void Update()
    {
        bald = GameObject.FindGameObjectWithTag("bald");
        cucumber=GameObject.FindGameObjectWithTag("cucumber");
        // These flags are only set to true here and never cleared.
        if(bald!=null)
        {
            isbald=true;
        }
        if(cucumber!=null)
        {
            iscucumber=true;
            Debug.Log("cucumber") ;
        }
    }
}
