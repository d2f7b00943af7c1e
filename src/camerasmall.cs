using UnityEngine;
using Photon.Pun;

public class camerasmall : MonoBehaviour
{
    // Start is called before the first frame update
    private Animator ani;
    public GameObject pointlight;
    void Start()
    {
        ani=GetComponent<Animator>();
        
    }

    // Update is called once per frame
    void Update()
    {
        check();
        
    }
    /// <summary>
    /// When disappear.isgo is set, turns on the light, lowers the follow camera's lower y bound to
    /// -5, re-enables CAMERAFOLLOW and plays the "small" animation, repeating every frame.
    /// </summary>
    void check()
    {
         if(disappear.isgo)
         {
             pointlight.SetActive(true);
             CAMERAFOLLOW._min.y=-5;
             
            FindObjectOfType<CAMERAFOLLOW>().enabled=true;
             ani.SetBool("small",true);
         }
    }
}
