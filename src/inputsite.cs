/*
 * Parses the angle typed into this object's InputField into the static angle, using the same digit
 * arithmetic as hinput. A lone '-' shows canvas1, and a two-digit value above 90 shows canvas.
 * Either warning hides attack for 3 seconds, then empties the field and sets angle to 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class inputsite : MonoBehaviour
{
    public GameObject canvas, attack, canvas1;
    public static float angle;
    private string txt;
    private bool display = true;
    private void Awake()
    {
        txt = gameObject.GetComponent<InputField>().text;
        gameObject.GetComponent<InputField>().text = "";
    }
    private void Update()
    {
        txt = gameObject.GetComponent<InputField>().text;
        // Empty text, or text of three or more characters, leaves angle at its previous value.
        if (txt.Length == 1)
        {
            // A lone '-' first gives '-' minus 48, which is -3, before the warning replaces it
            // with 0.
            angle = txt[0] - 48;
            if (txt[0] == '-' && display)
            {
                StartCoroutine(canvasdisplay1(txt));

            }



        }
        else if (txt.Length == 2)
        {
            // "95" gives 9 * 10 + 5 = 95. That is above 90, so the warning starts, and display
            // keeps it from restarting during the 3 seconds.
            angle = ((txt[0] - 48) * 10) + (txt[1] - 48);
            if (angle > 90 && display)
            {
                StartCoroutine(canvasdisplay(txt));
            }

        }
        


    }

    System.Collections.IEnumerator canvasdisplay(string c)
    {
        display = false;
        attack.SetActive(false);
        canvas.SetActive(true);
        yield return new WaitForSeconds(3);
        canvas.SetActive(false);
        // Clearing the field after 3 seconds sends the next Update to the empty case, so angle is
        // no longer updated from it; the rejected angle is dropped.
        gameObject.GetComponent<InputField>().text = "";
        angle = 0;
        display = true;
        attack.SetActive(true);
    }

    System.Collections.IEnumerator canvasdisplay1(string c)
    {
        display = false;
        attack.SetActive(false);
        canvas1.SetActive(true);
        yield return new WaitForSeconds(3);
        canvas1.SetActive(false);
        gameObject.GetComponent<InputField>().text = "";
        angle = 0;
        display = true;
        attack.SetActive(true);
    }


}
