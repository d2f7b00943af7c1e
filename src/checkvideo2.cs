using UnityEngine;

/// <summary>
/// Starts bgm1 on the shared source when this object starts.
/// </summary>
public class checkvideo2 : MonoBehaviour
{
    GameObject bgm;
    public AudioClip bgm1;///bgm资源
     AudioSource bgmsource;
    private void Awake()
    {
        // Looked up in Awake so the source is ready before Start plays.
        bgm = GameObject.FindGameObjectWithTag("video");
        bgmsource=bgm.GetComponent<AudioSource>();
    }
    // Start is called before the first frame update
    void Start()
    {
        BGM1();
    }
    void BGM1()
   {
       bgmsource.clip = bgm1;
       bgmsource.Play();
   }
}
