using UnityEngine;

/// <summary>
/// Has no behaviour. Its only use is as a component to attach.
/// </summary>
public class attacktrigger : MonoBehaviour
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
