/*
 * Holds static input flags that UI buttons set and npcmove reads: checkjump requests a jump and
 * attack sets isattack. iscanjumpdealy gates jump requests, and npcmove clears it for 0.275
 * seconds after each jump.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
public class netbutton : MonoBehaviour
{
    public static bool iscanjumpdealy;
    public static bool iscanjump, isattack;
    GameObject checkpoint;
    GameObject player;
    public LayerMask layerMask;
    private void Start()
    {

        iscanjumpdealy = true;
    }

    private void Update()
    {


        this.player = GameObject.FindGameObjectWithTag("player");
        

    }





    public void checkjump()
    {
        if (iscanjumpdealy)
            iscanjump = true;


     
    }

    public void attack()
    {
       
            isattack = true;
        
    }
}
