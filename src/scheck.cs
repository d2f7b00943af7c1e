/*
 * Every frame activates joy, or no when START.isdynamic is false and START.isnodynamic true;
 * nothing is deactivated.
 */
using UnityEngine;

public class scheck : MonoBehaviour
{
    public GameObject joy;
    public GameObject no;
    void Update()
    {
        if (START.isdynamic)
        {
            joy.SetActive(true);
        }
        else if (START.isnodynamic)
        {
            no.SetActive(true);
        }
        else
        {
            joy.SetActive(true);
        }
    }

   
}
