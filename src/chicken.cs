/*
 * When a "player"-tagged object enters the trigger, explisionforce.sum picks the sequence: at -1,
 * delay shows canvas for a second; otherwise delaydes lowers sum and shows canvas1. Both then wait
 * another second and deactivate this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class chicken : MonoBehaviour
{
    public GameObject canvas;
    public GameObject canvas1;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag=="player"&&explisionforce.sum==-1)
        {
            StartCoroutine(delay(  ));

        }
        else if(collision.gameObject.tag=="player"&&explisionforce.sum!=-1)
        {
            StartCoroutine(delaydes(  ));
        }
    }
    IEnumerator delay(  )
   {
       canvas.SetActive(true);
       yield return new WaitForSeconds(1f);//完整动画播放时间   
       canvas.SetActive(false);
       yield return new WaitForSeconds(1f);//完整动画播放时间
       gameObject.SetActive(false);
       explisionforce.sum=2;
       Time.timeScale=0;
   }
   IEnumerator delaydes(  )
   {
       // Lowered before any wait, so another entry within the two seconds sees the new value.
       explisionforce.sum--;
       canvas1.SetActive(true);
       yield return new WaitForSeconds(1f);//完整动画播放时间   
       canvas1.SetActive(false);
       yield return new WaitForSeconds(1f);//完整动画播放时间
       gameObject.SetActive(false);
   }
}
