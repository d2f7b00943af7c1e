/*
 * Reads the attached InputField each frame into the static verticalpower, and shows a canvas for
 * three seconds when a two-character entry exceeds 15.
 */
using Photon.Realtime;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class verticalinput : MonoBehaviour
{
    public GameObject canvas;
    public GameObject attack;
    
    private bool display=true;
    public static float verticalpower;
    private string txt;

    void Awake()
    {
        txt = gameObject.GetComponent<InputField>().text;
        gameObject.GetComponent<InputField>().text = "";
    }

    void Update()
    {
        txt= gameObject.GetComponent<InputField>().text;
        if (txt.Length == 1)
        {
            // Subtracting 48, the code of '0', turns a digit into its value: "7" gives 7 and "23"
            // gives 2*10+3 = 23. Empty or longer text keeps the previous value.
            verticalpower = txt[0] - 48;
        }
        else if (txt.Length == 2)
        {
            verticalpower = (txt[0] - 48)*10 + (txt[1] - 48);
            if (verticalpower > 15f && display==true)
            {
                StartCoroutine(canvasdisplay(txt));
            }
        }
    }
    IEnumerator canvasdisplay(string c)
    {
        display = false;
        attack.SetActive(false);
        canvas.SetActive(true);
        yield return new WaitForSeconds(3);
        canvas.SetActive(false);
        gameObject.GetComponent<InputField>().text = "";
        verticalpower = 0;
        display = true;
        attack.SetActive(true);
    }

}
