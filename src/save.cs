using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class save : MonoBehaviour
{
    public GameObject savecanvas;
    IEnumerator delay(){
        savecanvas.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        savecanvas.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        Debug.Log(gamesave.isclick);
        // Each save sets gamesave.isclick; it is taken back here, so each save shows the notice once.
        if(gamesave.isclick){
            gamesave.isclick = false;
            StartCoroutine(delay());
        }
    }
}
