/*
 * Fades the assigned Text in over about two seconds at a fixed RGB tint, raising alpha from 0 to 1
 * once per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class skillreduce : MonoBehaviour
{public Text black;
public float alpha;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Fadeout());
    }


  private IEnumerator Fadeout()
  {
     alpha=0;
     while(alpha<1)
    {alpha+=Time.deltaTime/2;
     black.color=new Color(0.8f,0.3f,0.04f,alpha);
     yield return new WaitForSeconds(0);
    }


  }
}
