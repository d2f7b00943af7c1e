using UnityEngine;
using UnityEngine.UI;

public class testscroll : MonoBehaviour
{
    ScrollRect rect;


    // Start is called before the first frame update
    void Start()
    {
        rect = GetComponent<ScrollRect>();
    }

    // Update is called once per frame
    void Update()
    {
        ScrollValue();
    }

    void ScrollValue()
    {
        // Wraps back to the start once past the right end, so the background loops.
        if(rect.horizontalNormalizedPosition > 1)
        {
            rect.horizontalNormalizedPosition = 0;
        }
        // 0.05 per second scrolls the full width in about 20 seconds.
        rect.horizontalNormalizedPosition += 0.05f * Time.deltaTime;
    }
}
