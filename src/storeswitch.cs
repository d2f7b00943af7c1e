/*
 * Shows a when START.switchnum is 0 and b when it is 1, hiding c in both cases; other values leave
 * the objects unchanged.
 */
using Photon.Pun;
using UnityEngine;

public class storeswitch : MonoBehaviour
{
    public GameObject a;
    public GameObject b;
    public GameObject c;


    void Update()
    {
        // A negative value is reset to 0 and applied on the next frame.
        if (START.switchnum < 0)
        {
            START.switchnum = 0;
            return;
        }
        if (START.switchnum == 0) 
        {
            a.SetActive(true);
            b.SetActive(false);
            c.SetActive(false);
        }
        else if (START.switchnum == 1) 
        {
            a.SetActive(false);
            b.SetActive(true);
            c.SetActive(false);
        }
    }
}
