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
        // While gamesave.isclick stays true, a new 1.5 s coroutine starts every frame. The notice
        // hides 1.5 s after the last one starts.
        if(gamesave.isclick){
            StartCoroutine(delay());
        }
    }
}
