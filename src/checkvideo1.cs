/*
 * Caches the object tagged "video" on Awake and stops its AudioSource every frame while
 * win.isclose is true.
 */
using UnityEngine;

public class checkvideo1 : MonoBehaviour
{
      GameObject bgm;
      private void Awake()
    {
        bgm = GameObject.FindGameObjectWithTag("video");
    }

    // Update is called once per frame
    void Update()
    {
        if(win.isclose)
        {
            bgm.GetComponent<AudioSource>().Stop();
        }
    }
}
