/*
 * Destroys the object once its own cur has counted past the shared t seconds, six by default.
 */
using UnityEngine;
using Photon.Pun;

public class bombdestroy : MonoBehaviour
{
    public static float t=6f;
    public static bool isboom=true;
    public float cur;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        cur+=Time.deltaTime;
        if(cur>=t)
        {
            Debug.Log("2333333");
        Destroy(gameObject);
        }
    }
}
