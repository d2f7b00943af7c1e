/*
 * Reads a one- or two-digit number typed into this object's InputField and publishes it as the
 * static horizontalpower. A value above 15 starts canvasdisplay, which shows the warning canvas in
 * place of attack and then clears the field and the power.
 */
using UnityEngine;
using UnityEngine.UI;


public class hinput : MonoBehaviour
{
    public GameObject canvas;
    public GameObject attack;
    private bool display = true;
    public static float horizontalpower;
    private string txt;
    private void Awake()
    {
        // Emptying the field at start keeps a leftover value from being read as power.
        txt = gameObject.GetComponent<InputField>().text;
        gameObject.GetComponent<InputField>().text = "";
    }
    private void Update()
    {
        txt = gameObject.GetComponent<InputField>().text;
        if (txt.Length == 1)
        {
            // Subtracting 48, the character code of '0', turns a digit into its value. "7" gives
            // 7, and "12" below gives 1 * 10 + 2 = 12.
            horizontalpower = txt[0] - 48;
        }
        if (txt.Length == 2)
        {
            horizontalpower = ((txt[0] - 48) * 10) + (txt[1] - 48);
            if (horizontalpower > 15 && display)
            {
                StartCoroutine(canvasdisplay(txt));
            }

        }

    }

    System.Collections.IEnumerator canvasdisplay(string c)
    {
        // display stays false for the 3 seconds, so the warning is not restarted every frame.
        // Clearing the field and the power afterwards ends the over-range reading.
        display = false;
        attack.SetActive(false);
        canvas.SetActive(true);
        yield return new WaitForSeconds(3);
        canvas.SetActive(false);
        gameObject.GetComponent<InputField>().text = "";
        horizontalpower = 0;
        display = true;
        attack.SetActive(true);
    }


}
