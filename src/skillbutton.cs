/*
 * Fades the assigned Image in from transparent to opaque when the object starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class skillbutton : MonoBehaviour
{public Image black;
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
     black.color=new Color(255,255,255,alpha);
     yield return new WaitForSeconds(0);
    }


  }
}
