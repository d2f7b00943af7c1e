using UnityEngine;

/// <summary>
/// Start and Update are empty; attaching it has no effect.
/// </summary>
public class cucmberbutton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
