/*
 * Fades the assigned Text in over about two seconds, like skillreduce but with a higher green
 * component, raising alpha from 0 to 1 each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class skillreduce1 : MonoBehaviour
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
     black.color=new Color(0.8f,0.5f,0.04f,alpha);
     yield return new WaitForSeconds(0);
    }


  }
}
