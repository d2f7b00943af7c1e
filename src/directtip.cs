using UnityEngine;

public class directtip : MonoBehaviour
{
    public GameObject tip;
    // Start is called before the first frame update
    void Start()
    {
        tip.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Only ever shows the tip; nothing here hides it again once shown.
        if (!START.cw && !capatin.ispersonblood)
        {
            tip.SetActive(true);
        }
        if(!START.isblue&&!START.isstar&&!capatin.ispersonblood)
        {
            tip.SetActive(true);
        }
    }
}
