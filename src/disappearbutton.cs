/*
 * Each frame, hides a growing run of the objects a1 to a8, depending on which player.isscene
 * counter holds its matching value. Each later case hides one more object; for example, isscene15
 * equal to 16 hides a1 to a4. Nothing here shows them again, so hidden objects stay hidden.
 */
using UnityEngine;

public class disappearbutton : MonoBehaviour
{
    public GameObject a1,a2,a3,a4,a5,a6,a7,a8;
    void check()
    {
        if(player.isscene12==13)
        { a1.SetActive(false); }
        if(player.isscene13==14)
        {
            a1.SetActive(false);
            a2.SetActive(false);
        }
        if(player.isscene14==15)
        {
            a1.SetActive(false);
            a2.SetActive(false);
            a3.SetActive(false);
        }
        if(player.isscene15==16)
        {
            a1.SetActive(false);
            a2.SetActive(false);
            a3.SetActive(false);
            a4.SetActive(false);
        }
        if(player.isscene16==17)
        {
            a1.SetActive(false);
            a2.SetActive(false);
            a3.SetActive(false);
            a4.SetActive(false);
            a5.SetActive(false);
        }
        if(player.isscene17==18)
        {
            a1.SetActive(false);
            a2.SetActive(false);
            a3.SetActive(false);
            a4.SetActive(false);
            a5.SetActive(false);
            a6.SetActive(false);
        }
        if(player.isscene18==19)
        {
            a1.SetActive(false);
            a2.SetActive(false);
            a3.SetActive(false);
            a4.SetActive(false);
            a5.SetActive(false);
            a6.SetActive(false);
            a7.SetActive(false);
        }
        // Both of the last cases read isscene18: a value of 19 hides seven objects and 20 hides
        // all eight.
        if(player.isscene18==20)
        {
            a1.SetActive(false);
            a2.SetActive(false);
            a3.SetActive(false);
            a4.SetActive(false);
            a5.SetActive(false);
            a6.SetActive(false);
            a7.SetActive(false);
            a8.SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {
        Debug.Log("pp" + player.isscene18);
        check();
    }
}
