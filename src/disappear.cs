/*
 * When camerasize.isdestory is set, it blinks five characters on and off, destroys them, then
 * reveals and opens a door. After that, isgo makes Player walk toward end's x until it is within
 * 0.75 units of the door.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class disappear : MonoBehaviour
{
    public GameObject capatin;
    public GameObject bald, cucumber, whale,guy,door,Player,pointlight;
    public static bool isgo;
    private float speed=4;
    public GameObject end;
    // Update is called once per frame
    void Update()
    {
        Debug.Log("capatin.name" + camerasize.isdestory.ToString());
        check();
        playermove();
    }
    void check()
    {
        // check runs every frame, so each frame the flag stays true starts five more dis
        // coroutines.
        if (camerasize.isdestory)
        {
            Debug.Log("capatin.name" + camerasize.isdestory.ToString());
            StartCoroutine(dis(this.capatin.gameObject));
            StartCoroutine(dis(bald.gameObject));
            StartCoroutine(dis(this.cucumber.gameObject));
            StartCoroutine(dis(this.whale.gameObject));
            StartCoroutine(dis(guy.gameObject));
        }
    }
    /// <summary>
    /// Toggles visibility every 0.15 s and ends hidden after 1.2 s. After another second it
    /// destroys the object and shows the door, and one second later it opens the door and sets
    /// isgo.
    /// </summary>
    IEnumerator dis(GameObject g)
    {
        g.SetActive(false);
        yield return new WaitForSeconds(0.15f);
        g.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        g.SetActive(false);
        yield return new WaitForSeconds(0.15f);
        g.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        g.SetActive(false);
        yield return new WaitForSeconds(0.15f);
        g.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        g.SetActive(false);
        yield return new WaitForSeconds(0.15f);
        g.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        g.SetActive(false);
        yield return new WaitForSeconds(1);
        Destroy(g.gameObject);
        door.SetActive(true);
        yield return new WaitForSeconds(1);
        isgo = true;
        door.GetComponent<Animator>().SetBool("open", true);
    }
    void playermove()
    {
        if(isgo)
        {
            // Stops once near the door even though the target is end's x. Zeroing speed keeps the
            // player from moving again.
            if(Vector2.Distance(Player.transform.position,door.transform.position)<0.75f)
            { Player.GetComponent<Animator>().SetFloat("speed", 0f);
                speed = 0;
                return;
            }
            // The point light comes on only while the player is still walking.
            pointlight.SetActive(true);
        Player.GetComponent<Animator>().SetFloat("speed", 1f);
            Player.transform.position = Vector2.MoveTowards(Player.transform.position,new Vector2(end.transform.position.x, Player.transform.position.y),speed* Time.deltaTime);
        }
       
    }
}
