/*
 * While START.isblue is set, raises the shared isdestroy flag and shows the canvas for three
 * seconds, once per component. The coroutine clears isdealy as it starts, so Update does not start
 * it again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;

public class boxdestoy : MonoBehaviour
{
    private Animator ani;
    public static bool isdestroy;
    private bool isdealy=true;
    public GameObject canvas;
    void Start()
    {
        isdealy=true;
        isdestroy=false;
    }

    // Update is called once per frame
    void Update()
    {
        if(START.isblue)
        {
            isdestroy=true;
            if(isdealy)
            {
                StartCoroutine(delay());
            }

        }
    }
    IEnumerator delay()
    {
        isdealy=false;
        canvas.SetActive(true);
        yield return new WaitForSeconds(3f);
        canvas.SetActive(false);
    }
}
