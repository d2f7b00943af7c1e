using UnityEngine;

public class renderfloat : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Short-lived effect, destroyed one second after it spawns.
        Destroy(gameObject, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
