/*
 * Walks a character tagged blue or star toward target a's x position once START enables its route,
 * then opens the door and loads scene7 after a one-second pause. The blue route needs START.isblue
 * and iscw1, and the star route needs START.isstar and iscw2. Both share the same approach and
 * arrival steps, and isopen stops the arrival step from repeating.
 */
using Photon.Pun;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class storemove : MonoBehaviour
{
    public float speed;
    private Animator ani;
    public Transform a;
    public GameObject door;
    private bool isopen;
    // Start is called before the first frame update
    void Start()
    {
        isopen = false;
        ani = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log("blue" + START.isblue);
        Debug.Log("star" + START.isstar);
        if (START.isblue && START.iscw1) {
            if (gameObject.tag == "blue")
            {
                // Arrival uses the 2D distance, y included, while the movement below changes only
                // x. Within 0.25 units and not yet opened, the door sequence starts.
                if (Vector2.Distance(transform.position, a.transform.position) < 0.25f && isopen == false)
                {
                    
                    StartCoroutine(opendelay());
                    ani.SetFloat("speed", 0);
                }
                else if (Vector2.Distance(transform.position, a.transform.position) >= 0.25f)
                {
                    transform.eulerAngles = new Vector3(0, 180, 0);
                    // Keeps the current y and puts z at 0, moving at most speed times the frame
                    // time; for example, speed 2 at 0.02 s moves 0.04 units.
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(a.transform.position.x, transform.position.y, 0), speed * Time.deltaTime);
                    ani.SetFloat("speed", 1);
                }

            }
        }
        if (START.isstar && START.iscw2) {
            if (gameObject.tag == "star")
            {
                if (Vector2.Distance(transform.position, a.transform.position) < 0.25f && isopen == false)
                {
                    StartCoroutine(opendelay());
                    ani.SetFloat("speed", 0);
                }
                else if (Vector2.Distance(transform.position, a.transform.position) >= 0.25f)
                {
                    transform.eulerAngles = new Vector3(0, 180, 0);
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(a.transform.position.x, transform.position.y, 0), speed * Time.deltaTime);
                    ani.SetFloat("speed", 1);

                }
            }
        }
    }
    IEnumerator opendelay()
    {
        speed = 0;
        // Once isopen is set, frames within range match neither branch, so the character stays put
        // until the scene loads.
        isopen = true;
        door.gameObject.GetComponent<Animator>().SetBool("open", true);
        ani.SetFloat("speed", 0);
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("scene7");
        
    }
}
