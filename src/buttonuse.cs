/*
 * Button handlers with shared static input flags; only checkattack acts, setting iscanattack,
 * which this class never clears.
 */
using UnityEngine;
using Photon.Pun;

public class buttonuse : MonoBehaviour
{
    public static   bool iscanjump;
    public static  bool iscanattack;
    public static  bool iscandown;
    private GameObject Player;
    private GameObject checkpoint;
    
    public void checkjump()
    {
        

    }
    public void checkattack()
    {
        iscanattack=true;
           
        
    }
    public void checkdown()
    {

    }
}
