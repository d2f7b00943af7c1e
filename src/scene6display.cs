using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one 3.5 second caption the first time START.isstar is true.
/// </summary>
public class scene6display : MonoBehaviour
{
    private bool isdisplay;
    public GameObject canvas;
    // Start is called before the first frame update
    void Start()
    {
        isdisplay = false;
    }

    // Update is called once per frame
    void Update()
    {
        check();
    }
    void check(){
        Debug.Log("sss"+START.isstar);
        
        if(START.isstar==true&&isdisplay==false){
            StartCoroutine(delay());
        }
    }
    IEnumerator delay(){
        isdisplay = true;
        canvas.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        canvas.SetActive(false);
    }
}
