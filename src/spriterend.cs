/*
 * Drives the death UI from the shared explisionforce.sum. Each frame it starts wait1 while the
 * player's animator reports dead and isrestart is false, and it shows canvases for sums -1 and 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class spriterend : MonoBehaviour
{
    public GameObject Player;
    public GameObject[] canvas;
    public static bool isrestart;
    // Update is called once per frame
    public void Update()
    {

        if (Player.GetComponent<Animator>().GetBool("dead")&&isrestart==false)
        { Debug.Log("exp"+explisionforce.sum);
            // Runs on every frame this condition holds, so several wait1 runs can overlap.
            StartCoroutine("wait1");

        }
        // Once sum reaches 2, isrestart is set and stops further wait1 runs; nothing here resets
        // it.
        if(explisionforce.sum==2)
        {
          isrestart=true;
        }
        if(explisionforce.sum==-1)
        {
           canvas[0].SetActive(true);
        }
        if(explisionforce.sum==0)
        {
           canvas[1].SetActive(true);
        }
      
    }

    IEnumerator wait1()
    {
        Debug.Log(explisionforce.sum);
        // Hides canvas[sum] for sums 0 to 2, so the array needs at least three entries.
        if (explisionforce.sum == 0) 
        {
            canvas[0].SetActive(false);
        }


        if (explisionforce.sum == 1)
        {
            canvas[1].SetActive(false);
        }



        if (explisionforce.sum == 2)
        {
            canvas[2].SetActive(false);
        }

        yield return new WaitForSeconds(0.25f);
        explisionforce.S=1;

    }
     IEnumerator waitrelay()
     {
       yield return new WaitForSeconds(2f);
       SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
       explisionforce.sum=0;

    
     }
}
