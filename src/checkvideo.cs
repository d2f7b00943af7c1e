/*
 * Start finds the object tagged "video" and caches its AudioSource; BGM1, BGM2 and BGM3 each swap
 * that one shared source's clip and restart playback, so they need Start to have run first.
 */
using UnityEngine;

public class checkvideo : MonoBehaviour
{
    GameObject bgm;
    public AudioClip bgm1;///bgm资源
    public AudioClip bgm2;///bgm资源
    public AudioClip bgm3;///bgm资源
    AudioSource bgmsource;
    // Start is called before the first frame update
    void Start()
    {
        bgm = GameObject.FindGameObjectWithTag("video");
        bgmsource = bgm.GetComponent<AudioSource>();
        Debug.Log("bug" +bgm.name);
    }
    public void BGM1()
   {
       bgmsource.clip = bgm1;
       bgmsource.Play();
   }
   public void BGM2()
   {
       bgmsource.clip = bgm2;
       bgmsource.Play();
   }
     public void BGM3()
   {
       bgmsource.clip = bgm3;
       bgmsource.Play();
   }
   
}
