/*
 * Starts a ten-second camera shake on wake and sets isstart two seconds later. Each frame after
 * font.isActive turns false, canvas1 is hidden. If isstart is also set, the static isdestory is
 * raised and canvas2 shown.
 */
using UnityEngine;
using Photon.Pun;

public class camerasize : MonoBehaviour
{
    font caption;
    public Transform Player;
    public float speed;
    public static bool isstart;
    public static bool isdestory;
    public GameObject canvas1;
    public GameObject canvas2;
  void Awake()
    {
        Invoke("delay",2f);
        CameraShake.isshakeCamera=true;
        CameraShake.shakeTime=10f;
    }
    void delay()
    {
        isstart=true;

    }
    // Update is called once per frame
    void Update()
    {
        check();
   
    }
  private   void check()
    {
        if(!font.isActive)
        {
            canvas1.SetActive(false);

        }
        if(!font.isActive&&isstart)
        {
            isdestory=true;
            canvas2.SetActive(true);

        }
    }
}
