/*
 * Once checkenemy.isnone is true, runs gencion once: shows canvas, clears isnone, launches
 * coinquantity coins one every time seconds, then hides canvas five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class coloregg3 : MonoBehaviour
{
    public GameObject coin;
    public GameObject canvas;
    public int coinquantity;
    public float speed;
    public float time;
    bool isgen=true;
    void check()
    {
        if(checkenemy.isnone&&isgen)
        {   
            // Cleared before starting the coroutine so later frames cannot start a second one.
            isgen=false;
            StartCoroutine(gencion());
            
        }

    }
    IEnumerator gencion()
    {
        canvas.SetActive(true);
        checkenemy.isnone=false;
        for (int i = 0; i< coinquantity; i++)
        {
            
            Debug.Log("isss");
            GameObject bullet = Instantiate(coin,transform.position,Quaternion.identity);
            // x in [-1,1], y 1; e.g. speed 5 gives velocities from (-5,5) to (5,5).
            Vector2 oriver=new Vector2(Random.Range(-1f,1f), 1);
            bullet.GetComponent<Rigidbody2D>().velocity =oriver*speed;
            yield return new WaitForSeconds(time);
           
            
        }
        yield return new WaitForSeconds(5);
        canvas.SetActive(false);
    }
    void Update()
    {
        check();
    }
}
