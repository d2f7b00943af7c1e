/*
 * Once a bomb that has touched a "sea" collider has its animator's "borm" flag set, it spawns
 * prefab a at (0, 1, 0) and fades in every object tagged "waterbox". The static isborn guards the
 * spawn, and Start clears it again whenever another object with this script is created. check runs
 * every frame, so the fades are started again on each frame while both conditions hold.
 */
using System.Collections;
using UnityEngine;
using Photon.Pun;

public class bombintosea : MonoBehaviour
{
    public static bool isborn;
    
    private bool ishit;
    public static bool isappear;
    private GameObject[] waterbox;
    private float alpha=0;
    public GameObject a;
    void Start()
    {
        isborn=false;
        alpha=0;
        ishit=false;
        isappear=false;
    }

    /// <summary>
    /// Raises alpha by half the frame time per step, so a fade from 0 takes about two seconds;
    /// alpha is a field, so all fades this object starts share one counter.
    /// </summary>
    System.Collections.IEnumerator fadeout(GameObject box)
    {
        box.gameObject.GetComponent<SpriteRenderer>().color=new Color(1,1,1,alpha);
        while(alpha<1f)
        {
            alpha+=Time.deltaTime/2f;
            box.gameObject.GetComponent<SpriteRenderer>().color=new Color(1,1,1,alpha);
            yield return new WaitForSeconds(0f);

        }
        

    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag=="sea")
        {
            ishit=true;
        }
    }
    // Update is called once per frame
    void Update()
    {
         check();
    }

    void check()
    {
        if(ishit&&gameObject.GetComponent<Animator>().GetBool("borm"))
        {
            if(!isborn)
            {
                 isborn=true;
                Instantiate(a,new Vector3(0,1,0),Quaternion.identity);

            }
                this.waterbox = GameObject.FindGameObjectsWithTag("waterbox");
                foreach(GameObject g in waterbox)
                {
                    StartCoroutine(fadeout(g));
                isappear=true;

                }
        }
    }
}
