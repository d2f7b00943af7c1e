using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one 3.5 second caption the first time START.isstar is true.
/// </summary>
public class scene7display1: MonoBehaviour
{
    public GameObject canvas;
    private bool isdisplay;
    // Start is called before the first frame update
    void Start()
    {
        isdisplay = false;
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log(START.cw1);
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
