/*
 * Shows the static counter times in a text every frame and resets it to zero when this component
 * starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class being : MonoBehaviour
{
    public Text txt;
    public static int times;
    
    void Start()
    {
        times = 0;
    }
    void Update()
    {
        txt.text = times + "";
    }
}
